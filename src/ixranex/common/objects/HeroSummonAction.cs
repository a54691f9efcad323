/*
 * Event for a unit appearing or being removed. The add flag tells the two forms apart, and addType
 * selects a label from addName.
 */
using ixranex.common;

namespace ixranex.common.objects
{
	public class HeroSummonAction : AAction
	{
		public static int PREPARED_DEPLOY = 0;
		public static int DEPLOY = 1;
		public static int SUMMON = 2;

		public static string[] addName = new string[]{ "PREPARED_DEPLOY", "DEPLOY", "SUMMON" };


		public Position pos;
		public int id;
		public int heroId;
		public int hp;
		public int currentHp;
		public float moveSpeed;
		public bool add;
		public bool team1;
		public int addType;

		public float skillCountDown;
		public float currentCountDown;
		public float range;
		public int inputType;


		/// <summary>
		/// Removal form: add is false, and pos and all stats keep their defaults.
		/// </summary>
		public HeroSummonAction (int id, bool team1)
		{
			actionId = AAction.SUMMON;
			this.id = id;
			this.add = false;
			this.team1 = team1;
		}


		/// <summary>
		/// Add form: hp and currentHp are truncated to int, so 120.9 becomes 120; addType should be
		/// one of the three static codes.
		/// </summary>
		public HeroSummonAction (int id, int heroId, float hp, float currentHp, float moveSpeed, Position pos, bool team1, int addType)
		{			
			actionId = AAction.SUMMON;
			this.id = id;
			this.add = true;
			this.heroId = heroId;
			this.hp = (int)hp;
			this.currentHp = (int)currentHp;			
			this.moveSpeed = moveSpeed;
			this.team1 = team1;
			this.pos = pos;
			this.addType = addType;
		}

		/// <summary>
		/// Fills the skill fields after construction; without this call they stay 0.
		/// </summary>
		public virtual void activeSkillInfor (float skillCountDown, float currentCountDown, int inputType, float range)
		{
			this.skillCountDown = skillCountDown;
			this.currentCountDown = currentCountDown;
			this.inputType = inputType;
			this.range = range;
		}

		/// <summary>
		/// A remove action has no position, so its x and y print empty. Throws for addType outside 0–2.
		/// </summary>
		public override string ToString ()
		{
			return "summon: team=" + team1 + ", addType=" + addName [addType] + ",heroId=" + heroId + ", hp=" + hp + ", moveSpeed=" + moveSpeed + ", x=" + pos?.x + ", y=" + pos?.y;
		}
	}
}
