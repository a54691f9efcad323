/*
 * Holds battle-wide settings in static fields: block timing, map and screen bounds, spawn
 * coordinates and stat caps. The static fields are plain mutable values, so a change anywhere
 * reaches every reader, while the readonly fields further down belong to instances and are read
 * only through an object.
 */
using ixranex.dependence;

namespace ixranex.common {
	public class BattleConfig {
		
		public static int MAX_MANA = 10;
		public static int MANA_REGEN_SPEED = 100;
		
		public static long MinLastSkills = -100000;
		public static float MapWidth = 24;/// Doi xung qua y  (-12 den 12) = 24 --> so mau 
		
		public static long deltaTime = 20;
		/// <summary>
		/// Seconds per block, 20 / 1000 = 0.02, or 50 blocks per second; it is computed once at
		/// class initialization, so changing deltaTime later does not update it.
		/// </summary>
		public static float blockInSecond = (float) deltaTime / 1000;
		
		public static float MinX = -12.0f;
		public static float MaxX = 12.0f;

		public static float TowerX1 = -13.0f;
		public static float TowerX2 = 13.0f;
		
		public static float[] DefaultY = { -1, -1.2f, -1.4f, -0.2f, 0.07f, 0.34f };

		public static  int delayTime = 5;
		public static  float Defbase = 0.008f;

		/// <summary>
		/// Counted in blocks: 9000 × 0.02 s is 180 seconds before EpisodeMode calls a draw.
		/// </summary>
		public static  int BattleTime = 9000;
		
		public static int DIRECTION_FORWARD = 1;
		public static int DIRECTION_BACKWARD = -1;
		
		public static int sizeRandom = 20;
		public static int maxDef = 10000;
		public static int maxCrit = 1000;
		public static int maxHit = 1000;
		public static int maxDodge = 1000;
		
		public static float RANGE_SPEED = 0.2f; //toc do khi run
		
		public static float manaRegenPerBlock = 0.0001f; // toc do hoi mana
		
		/// <summary>
		/// posX and posY pair by index into 18 slots; posY forms rows of five, four, five and four,
		/// and the four-slot rows sit half a step of 1.13 sideways from the five-slot rows.
		/// </summary>
		public static float[] posX = {
			-5.085f, -3.955f, -2.825f, -1.695f, -0.565f, -4.52f, -3.39f, -2.26f,	-1.13f,
			-5.085f, -3.955f, -2.825f, -1.695f, -0.565f, -4.52f, -3.39f, -2.26f,	-1.13f
		};
		
		
		public static float[] posY = {
			0.64f, 0.64f, 0.64f, 0.64f, 0.64f, -0.04f, -0.04f, -0.04f, -0.04f,
			-0.73f, -0.73f, -0.73f, -0.73f, -0.73f, -1.41f, -1.41f, -1.41f, -1.41f
		};
		
		/// <summary>
		/// Readonly fields with no initializer hold 0, so State_Unlock_Money, TypeAttack_None and
		/// Target_Nearest_Enemy are all 0.
		/// </summary>
		public readonly  int State_Unlock_Money;
		public readonly  int State_Lock = -1;
		
		public readonly  int TypeAttack_None;
		public readonly  int TypeAttack_Ground = 1;
		public readonly  int TypeAttack_Sky = 2;
		public readonly  int TypeAttack_Both = 3;
		
		public readonly  int Target_Furthest_Enemy = 1;
		public readonly  int Target_Nearest_Enemy;
		public readonly  int Target_MaxRange_Enemy = 2;
		public readonly  int Target_Nearest_Ally = 3;
		public readonly  int Target_Current_Pos = 4;

		public readonly  int Total_Map = 1;
		public readonly  int Total_Wave = 1;

		
		public static float ScreenMinX = -5.68f;
		public static float ScreenMinY = -2.11f;
		public static float ScreenMaxX = 5.68f;
		public static float ScreenMaxY = 1.64f;
		
		public static Position leftKingPos = new Position(-5.37f, -0.27f);
		public static Position rightKingPos = new Position(5.37f, -0.27f);
	}
}
