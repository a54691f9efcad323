/*
 * Static game-data registry. loadResource fills mapSkills, then the hero list, then mapHero keyed
 * by hero id. The other members supply lookup by id, unit construction by attack type, and shared
 * map and item tables.
 */
using System.Collections.Generic;
using ixranex.common.units;
using ixranex.common.skills;
using ixranex.common.data;

namespace ixranex.dependence
{
	public class Resource
	{
		public const int State_Lock = -1;
		// chua unlock
		public const int State_Unlock_Money = 0;
		// da unlock , co the mua tang bac

		public const int TypeAttack_None = 0;
		public const int TypeAttack_Ground = 1;
		public const int TypeAttack_Sky = 2;
		public const int TypeAttack_Both = 3;


		public const int Target_Nearest_Enemy = 0;
		public const int Target_Furthest_Enemy = 1;
		public const int Target_MaxRange_Enemy = 2;
		public const int Target_Nearest_Ally = 3;
		public const int Target_Current_Pos = 4;

		public static List<HeroEntity> listHeroes = new List<HeroEntity> ();
		public static Dictionary<int?, Skills> mapSkills;
		public static Dictionary<int, HeroEntity> mapHero;

		public static float width_Map = 0f;
		public static float height_Map = 0f;

		public static Dictionary<int?, MapData> MapInfor;
		public static Dictionary<int?, WaveData> WaveInfor;

		public static void loadResource ()
		{
			// Skills are loaded first, ahead of the heroes.
			mapSkills = GXMLParser.parseSkill ();

			listHeroes = GXMLParser.parseNewHero ();
			mapHero = new Dictionary<int, HeroEntity> ();
			for (int i = 0; i < listHeroes.Count; i++) {
				// Dictionary.Add throws ArgumentException if two heroes share an id.
				mapHero.Add (listHeroes [i].id, listHeroes [i]);
			}
		}

		/// <summary>
		/// Searches listHeroes in order rather than mapHero. A missing id logs an error and returns
		/// a new empty entity with POINT_SIZE zero points, so UnitController.initData would get an
		/// attack range of 0.
		/// </summary>
		public static HeroEntity getHeroEntity (int heroId)
		{
			for (int i = 0; i < listHeroes.Count; i++) {
				if (listHeroes [i].id == heroId)
					return listHeroes [i];
			}
			UnityEngine.Debug.LogError ("not found");
			return new HeroEntity ();
		}

		public static Dictionary<int?, List<int?>> itemMapGet = new Dictionary<int?, List<int?>> ();
		public static Dictionary<int?, List<int?>> itemHeroGear = new Dictionary<int?, List<int?>> ();

		/// <summary>
		/// Sky gives AirUnit and Both gives TowerUnit. Ground, None and any unknown value give
		/// GroundUnit.
		/// </summary>
		public static HeroUnit newInstance (int tUnit)
		{
			switch (tUnit) {
			case TypeAttack_Sky:
				return new AirUnit ();				
			case TypeAttack_Both:
				return new TowerUnit ();				
			case TypeAttack_Ground:
				return new GroundUnit ();				
			default:
				return new GroundUnit ();				
			}			
		}

		public static int TOWER = 0;


	}
}
