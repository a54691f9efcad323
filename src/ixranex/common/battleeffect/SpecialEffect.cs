namespace ixranex.common.battleeffect
{
	/// <summary>
	/// A special effect (SkillEffect.SPECIAL_ code in type: stun, silence, block effect) until EndBlock.
	/// </summary>
	public class SpecialEffect : AEffect
	{
		public int type;

		public SpecialEffect(int type, int hitPrefab, int endBlock)
		{
			this.effectId = SPECIAL_TYPE;
			this.type = type;
			this.hitPrefab = hitPrefab;
			this.endBlock = endBlock;
		}
	}
}
