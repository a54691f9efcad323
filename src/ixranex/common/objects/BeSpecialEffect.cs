/*
 * Special-effect event; ToString looks effectType up in SkillEffect.SPECIAL_NAME, so an index
 * outside that array throws when printed.
 */
using ixranex.common.skills;

namespace ixranex.common.objects
{
	public class BeSpecialEffect : AAction
	{
		public int effectType;
		public int hitPrefab;
		public bool add;

		public BeSpecialEffect (int effectType, int hitPrefab, bool add)
		{
			actionId = BE_EFFECT;
			this.effectType = effectType;
			this.hitPrefab = hitPrefab;
			this.add = add;
		}

		public override string ToString ()
		{
			return "special " + SkillEffect.SPECIAL_NAME [effectType] + ": " + add;
		}
	}
}
