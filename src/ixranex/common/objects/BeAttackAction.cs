/*
 * Damage event. The HP values are truncated to int when built, so 99.7 becomes 99.
 * UnitController.hit copies currentHp directly into the displayed HP.
 */
namespace ixranex.common.objects
{
	public class BeAttackAction : AAction
	{
		public int typeDamage;
		public bool crit;
		public int currentHp;
		public int looseHp;
		public int hitPrefab;

		public BeAttackAction (float currentHp, float looseHp, bool crit, int typeDamage, int hitPrefab)
		{
			actionId = BE_ATTACK;
			this.currentHp = (int)currentHp;
			this.looseHp = (int)looseHp;
			this.crit = crit;
			this.typeDamage = typeDamage;
			this.hitPrefab = hitPrefab;
		}

		public override string ToString ()
		{
			return "damage: hp=" + currentHp + ", looseHP=" + looseHp + ", typeDam=" + typeDamage + ", crit=" + crit;
		}						
	}

}
