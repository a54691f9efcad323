/*
 * Numeric codes used across battle code: slots 0 to 9 of a unit's point arrays, target filters and
 * unit kinds, plus shared index lists.
 */
using System;
using System.Collections.Generic;

namespace ixranex.common
{
	
	public class PointIndex
	{
		
		/// <summary>
		/// Entry i names point slot i, so POINT_SIZE is 10; several names carry leading or trailing
		/// spaces.
		/// </summary>
		public static readonly String[] POINT_NAME = { "MANA_COST", "HP", " DAMAGE_RADIUS ", " DAMAGE_UNIT ", " DAMAGE_KING", "ATTACK_SPEED", "TARGET", "RANGE", "MOVE_SPEED", "DEPLOY_TIME"};

		public static int POINT_SIZE = POINT_NAME.Length;
		
		public const int MANA_COST = 0;
		public const int HP = 1;

		public const int DAMAGE_RADIUS = 2;
		public const int DAMAGE_UNIT = 3;
		public const int DAMAGE_KING = 4;

		public const int ATTACK_SPEED = 5;
		public const int TARGET = 6;
		public const int RANGE = 7;
		public const int MOVE_SPEED = 8;
		public const int DEPLOY_TIME = 9;
		
		/// <summary>
		/// These static lists start empty and are shared by every user of the class.
		/// </summary>
		public static IList<int?> EditIndex = new List<int?>();
		public static IList<int?> BuffForeverIndex = new List<int?>();
		public static IList<int?> IntPoint = new List<int?>();
		
		public PointIndex() 
		{
		}
		
		public const int TARGET_ALL = 1;
		public const int TARGET_GROUND = 2;
		public const int TARGET_TOWER = 3;
		
		public const int UNIT_GROUND = 1;
		public const int UNIT_AIR = 2;
		public const int UNIT_TOWER = 3;
		public const int UNIT_SPELL = 4;
		
	}
}
