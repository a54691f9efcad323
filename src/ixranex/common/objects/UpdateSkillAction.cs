/*
 * Event reporting the skill countdown of the hero with id idHero.
 */
namespace ixranex.common.objects
{
	public class UpdateSkillAction : AAction
	{
		public int idHero;
		public float countdown;

		public UpdateSkillAction (int idHero, float countdown)
		{
			actionId = UPDATE_SKILL;
			this.idHero = idHero;
			this.countdown = countdown;
		}

		public override string ToString ()
		{
			return "updateSkill: idHero=" + idHero + ", countdown=" + countdown;
		}
	}
}
