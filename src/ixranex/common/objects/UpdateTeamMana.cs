/*
 * An action message carrying a team's mana value and the block it applies to, tagged with the
 * UPDATE_TEAM_MANA action id.
 */
namespace ixranex.common.objects
{
	public class UpdateTeamMana : AAction
	{

		public int mana;
		public int updateBlock;

		public UpdateTeamMana (int mana, int updateBlock)
		{
			this.actionId = UPDATE_TEAM_MANA;
			this.mana = mana;
			this.updateBlock = updateBlock;
		}

		public override string ToString ()
		{
			return "UPDATE_TEAM_MANA: mana=" + mana + ", updateBlock=" + updateBlock;
		}
	}
}
