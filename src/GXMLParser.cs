/*
 * Turns JSON text assets under Resources/Database into game data: hero entities, a skill
 * dictionary keyed by id, experience tables, a prefab lookup and some option values. Each
 * top-level parse method loads and parses its asset again on every call, so nothing is cached.
 * Times in the data are seconds and become whole battle blocks by dividing by
 * BattleConfig.blockInSecond (0.02 s), so 1 s becomes 50 blocks.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using ixranex.common;
using ixranex.common.skills;
using ixranex.dependence;
using UnityEngine;


public class GXMLParser
{
	
	public static float Width_Map;
	public static float Height_Map;
	
	
	
	private static string DB_HERO = "new_dbhero";

	/// <summary>
	/// Loads the database.
	/// </summary>
	/// <returns>The database.</returns>
	private static string LoadDatabase(string dbName )
	{
		string str = null;
		if (str == null) {
				// Resources.Load gives null for an unknown name, so the cast yields null and
				// reading text throws; callers depend on the asset existing.
				TextAsset ta =Resources.Load("Database/"+dbName) as TextAsset;
				return ta.text;
		}
		return str;
	}
	
	/// <summary>
	/// Expects the hero asset to be a top-level JSON array and returns one HeroEntity per element
	/// in file order; an empty array gives an empty list.
	/// </summary>
	public static List<HeroEntity> parseNewHero() {
		
		string heroStr = LoadDatabase("hero");
		JSONNode heroNode = JSON.Parse(heroStr);
			
		JSONArray heroArr = heroNode.AsArray;
		List<HeroEntity> list = new List<HeroEntity>();
		for (int ic = 0; ic < heroArr.Count; ic++) {
			JSONNode jHero = heroArr[ic];
			
			HeroEntity he = new HeroEntity();
			he.id = jHero["id"].AsInt;
			he.name = jHero["name"].Value;
			he.description = jHero["description"].Value;
			he.tunit = jHero["tunit"].AsInt;
			he.tclass = jHero["tclass"].AsInt;
			he.color = jHero["color"].AsInt;
			he.pointBase = jHero["point_base"].Value;
			he.pointScale = jHero["point_scale"].Value;
			he.sizeBody = jHero["size_body"].AsFloat;
			// The hero_skill array is kept as its JSON text, not parsed here.
			he.heroSkill = jHero["hero_skill"].AsArray.ToString();
			
			// init runs only after every field above is assigned.
			he.init();
			
			list.Add(he);	
		}
		
		return list;
		
	}
	
	
	/// <summary>
	/// Output length equals the array count, and an empty array gives an empty result; getArrayInt
	/// below works the same way with integers.
	/// </summary>
	public static float[] getArrayFloat(JSONArray arr) {
		float[] target = new float[arr.Count];
		for (int i = 0; i < target.Length; i++) {
			target[i] = arr[i].AsFloat;
		}
		return target;
	}
	
	public static int[] getArrayInt(JSONArray arr) {
		int[] target = new int[arr.Count];
		for (int i = 0; i < target.Length; i++) {
			target[i] = arr[i].AsInt;
		}
		return target;
	}
	
	/// <summary>
	/// Entries 0 to 2 are the require type and two floats, and the rest go into args, so the array
	/// needs at least three entries. Only the attack-time-interval type reads the extra entries as
	/// seconds and turns them into blocks, e.g. 0.5 becomes 25; other types keep the raw numbers.
	/// </summary>
	public static ActiveRequire parseActiveRequire(JSONArray arr) {
		float[] args = new float[arr.Count - 3];
		if (arr[0].AsInt == ActiveRequire.RL_ATTACK_TIMEINTERVAL) {
			for (int i = 0; i < arr.Count - 3; i++) {
				args[i] = Convert.ToInt32(arr[i + 3].AsFloat / BattleConfig.blockInSecond);
			}
		}
		else {
			for (int i = 0; i < arr.Count - 3; i++) {
				args[i] = arr[i + 3].AsFloat;
			}
		}
		return new ActiveRequire(arr[0].AsInt, arr[1].AsFloat, arr[2].AsFloat, args);
	}
	
	/// <summary>
	/// Converts start-effect, attack and end-animation seconds to blocks and stores the end as an
	/// offset from the attack, keeping -1 as a marker. Example: [0.2, 0.4, 1.0] gives 10, 20 and 50
	/// blocks, passed as (20, 30, 10); [0.2, 0.4, -1] gives (20, -1, 10).
	/// </summary>
	public static TimeAnimation parseTimeAnimation(JSONArray arr) {
		int startEffect = Convert.ToInt32(arr[0].AsFloat / BattleConfig.blockInSecond);
		int attackTime = Convert.ToInt32(arr[1].AsFloat / BattleConfig.blockInSecond);
		int endAnimation = arr[2].AsFloat == -1 ? -1 : Convert.ToInt32(arr[2].AsFloat / BattleConfig.blockInSecond);
		return new TimeAnimation(attackTime, endAnimation == -1 ? endAnimation : endAnimation - attackTime, startEffect);
	}
	
	/// <summary>
	/// Only the first two entries are read, both as integers.
	/// </summary>
	public static SkillTarget parseSkillTarget(JSONArray arr) {
		return new SkillTarget(arr[0].AsInt, arr[1].AsInt);
	}
	
	public static List<PointRequire> parsePointRequire(JSONArray arr) {
		List<PointRequire> list = new List<PointRequire>();
		return list;
	}
	
	public static int[] parseEffectDuration(JSONArray arr) {
		int[] dut = new int[arr.Count];
		for (int i = 0; i < arr.Count; i++) {
			// Seconds become blocks, fractions included; 1.5 s is 75 blocks.
			dut[i] = Convert.ToInt32(arr[i].AsFloat / BattleConfig.blockInSecond);
		}
		
		return dut;
	}
	
	
	/// <summary>
	/// Parses the skill.
	/// </summary>
	/// <returns>The skill.</returns>
	public static Dictionary<int?,Skills> parseSkill() {
		// Dictionary.Add throws on a repeated id, so skill ids in the asset must be distinct.
		Dictionary<int?, Skills> dict = new Dictionary<int?, Skills>();

		string skillStr = LoadDatabase("hero_skill");
		JSONNode skillNode = JSON.Parse(skillStr);
		JSONArray skillArr = skillNode.AsArray;
		

		for (int k = 0; k < skillArr.Count; k++) {
			JSONNode jSkill = skillArr[k];

			int id = jSkill["id"].AsInt;
			int type = jSkill ["type"].AsInt;

			// The description entry is written back out as JSON text and parsed again; all battle
			// data below comes from that node, while the id and the two names come from the outer
			// entry.
			string descriptionSkill = jSkill["description"].ToString();

			JSONNode skillNeDes = JSON.Parse(descriptionSkill);

			Skills skill = new Skills();



			skill.Id = id;
			skill.Name = jSkill["name"].Value;
			skill.SkillDescription = jSkill["skill_description"].Value;
			skill.AnimationIndex = skillNeDes ["animationIndex"].AsInt;
			skill.AddPrefab = skillNeDes ["addPrefab"].AsInt;
			skill.Range = skillNeDes ["range"].AsFloat;
			skill.Target = parseSkillTarget(skillNeDes ["target"].AsArray);
			skill.Time = parseTimeAnimation(skillNeDes ["time"].AsArray);
			skill.PointRequire = parsePointRequire(skillNeDes ["pointRequire"].AsArray);
			skill.ActiveRequire = parseActiveRequire(skillNeDes ["activeRequire"].AsArray);

			// Effects are appended in file order. The area array needs at least three numbers: a
			// flag where 1 means the effect covers an area, a radius and a target code.
			JSONArray aEffect = skillNeDes ["effect"].AsArray;
			for (int f = 0; f < aEffect.Count; f++) {
				JSONNode jEffect = aEffect[f];
				
				SkillEffect effect = new SkillEffect();
				effect.Type = jEffect["type"].AsInt;
				effect.Index = getArrayInt(jEffect["index"].AsArray);
				effect.Point = getArrayFloat(jEffect["point"].AsArray);
				effect.BloodSteal = getArrayFloat(jEffect ["bloodSteal"].AsArray);
				effect.areaEffect(getArrayFloat(jEffect ["area"].AsArray));
				effect.Duration = parseEffectDuration(jEffect ["duration"].AsArray);
				effect.HitPrefab = jEffect ["hitPrefab"].AsInt;
				
				effect.EffectId = jEffect ["effectId"].AsInt;

				skill.getaEffect().Add(effect);
			}
			
			dict.Add(id, skill);

			

		}		
		return dict;
	}
	
	/// <summary>
	/// Each entry's position in user_exp becomes its key, starting at 0, and its value is read as a
	/// long.
	/// </summary>
	public static Dictionary<int,long> ParseUserExp() {
		
		string str = LoadDatabase("exp");
		JSONNode node = JSON.Parse(str);
		
		JSONArray expArr = node ["user_exp"].AsArray;
		Dictionary<int,long> dict = new Dictionary<int,long>();
		for (int j = 0; j < expArr.Count; j++)
		{
			dict.Add(j, expArr[j].AsLong);
		}
		
		return dict;
	}

	/// <summary>
	/// Same mapping over hero_exp, loading and parsing the exp asset again.
	/// </summary>
	public static Dictionary<int,long> ParseUserExpHero() {
	
			string str = LoadDatabase("exp");
			JSONNode node = JSON.Parse(str);
			
			JSONArray expArr = node ["hero_exp"].AsArray;
			Dictionary<int,long> dict = new Dictionary<int,long>();
			for (int j = 0; j < expArr.Count; j++)
			{
				dict.Add(j, expArr[j].AsLong);
			}
			
			return dict;
	}

	//------------------------PARSE SKILL PREFABS-----------------------------------------
	public static Dictionary<int,string> parseSkillPrefabs () {
		// Maps each entry's ID to its Prefabs string; a repeated ID makes Add throw.
		string str = LoadDatabase("prefab_effect");
		JSONArray node = JSON.Parse(str).AsArray;
	
		Dictionary<int,string> effectSkillPrefabDict = new Dictionary<int, string> ();
		for (int i = 0; i < node.Count; i++) {
			int ID = node[i]["ID"].AsInt;
			string bundle = node[i]["Prefabs"].Value;
		    
			effectSkillPrefabDict.Add (ID,bundle);
		}
		
		return effectSkillPrefabDict;
	}

	public static Dictionary<string, int> parseCostExchange () {
		// Output keys differ from the JSON keys they come from, e.g. DiamondSpinHero is read from
		// DiamondQuayHero, so callers look values up by the names on the left.
		string str = LoadDatabase("CfgOptions");
		JSONNode node = JSON.Parse(str);

		Dictionary<string, int> value = new Dictionary<string, int>();
		value.Add ("TimeCountDownStrengh", node ["timeCountDownStrengh"].AsInt);
		value.Add ("DiamondSpinHero", node ["DiamondQuayHero"].AsInt);
		value.Add ("ChanceStrengh", node ["chanceStregh"].AsInt);
		value.Add ("ChanceGold",node ["chanceGold"].AsInt);


		return value;
	}
	//------------------------------------------------------------------------------------
	
}
