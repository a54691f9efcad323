/*
 * Skill-use event. animationIndex picks the clip in UnitController.doAction, and blockEffect stays
 * 0 unless it is set after construction.
 */
namespace ixranex.common.objects
{
	public class SkillAction : AAction
	{
		public int animationIndex;

		public Position pos;
		public float atkSpeed = 0;
		public int blockEffect = 0;

		public SkillAction (int animationIndex, float atkSpeed, Position pos)
		{
			actionId = SKILL;
			this.animationIndex = animationIndex;
			this.pos = pos;
			this.atkSpeed = atkSpeed;
		}

		public override string ToString ()
		{
			return "skill: anim=" + animationIndex + ", x=" + pos.x + ", y=" + pos.y + ", speed=" + atkSpeed + ", blockEffect=" + blockEffect;
		}
	}
}
