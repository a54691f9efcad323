/*
 * Static table from prefab id to prefab name. loadDB replaces it whole, and
 * UnitController.addSkill picks the placement by the name's prefix.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace weldarel.database
{
	public class Database
	{
		public static Dictionary<int, string> dictPrefabID = new Dictionary<int, string> ();


		public static void loadDB ()
		{			
			dictPrefabID = GXMLParser.parseSkillPrefabs ();
		}

		public Database ()
		{			
		}
	}
}
