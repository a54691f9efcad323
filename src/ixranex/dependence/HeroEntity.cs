/*
 * Hero definition loaded from data. The string fields pointBase, pointScale and heroSkill are raw
 * text that init turns into the point and scale arrays, the resolved skills and a unit instance.
 * init reads Resource.mapSkills, so skills must be loaded before it runs.
 */
using ixranex.common;
using ixranex.common.skills;
using ixranex.common.units;
using SimpleJSON;

namespace ixranex.dependence
{
	public class HeroEntity
	{
		public int id;
		public string name;
		public string description;
		public int tclass;
		public int tunit;
		public int color;
		public string pointBase;
		public string pointScale;
		public float sizeBody;

		/// <summary>
		/// Before init these arrays hold POINT_SIZE zeros; after init their length follows the
		/// parsed strings.
		/// </summary>
		public float[] point = new float[PointIndex.POINT_SIZE];
		public float[] scale = new float[PointIndex.POINT_SIZE];
		public float yOffset;
		public string heroSkill;
		public int numberSoulCall;
		public JSONArray plusItem;
		public Skills[] aSkill;
		public HeroUnit unit;
		public int summonHeroId;


		/// <summary>
		/// The arrays, skills and unit are shared with the copy, not duplicated.
		/// </summary>
		public HeroEntity ShallowCopy ()
		{
			return (HeroEntity)MemberwiseClone ();
		}

		public float getPoint (int index)
		{
			return point [index];
		}

		public float getScale (int index)
		{
			return scale [index];
		}

		/// <summary>
		/// Skill ids that are not positive or not in mapSkills leave null slots in aSkill.
		/// summonHeroId keeps the first index of the last summon effect found, scanning skills in
		/// order.
		/// </summary>
		public void init ()
		{
			point = JsonUtil.arrToFloat (pointBase);

			scale = JsonUtil.arrToFloat (pointScale);

			JSONNode json = JSON.Parse (heroSkill);
			JSONArray arrSkill = json.AsArray;

			aSkill = new Skills[arrSkill.Count];
			for (int i = 0; i < arrSkill.Count; i++) {
				if (arrSkill [i].AsInt > 0 && Resource.mapSkills.ContainsKey (arrSkill [i].AsInt)) {
					aSkill [i] = Resource.mapSkills [arrSkill [i].AsInt];
					foreach(var eff in aSkill[i].getaEffect()){
						if (eff.EffectId == SkillEffect.EFFECT_SPECIAL && eff.Type == SkillEffect.SPECIAL_SUMMON) {
							summonHeroId = eff.Index[0];
						}
					}
				}
			}

			unit = Resource.newInstance (tunit);
		}
	}
}
