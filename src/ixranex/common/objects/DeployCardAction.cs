/*
 * Card-deploy event; when nextUnitId is null it prints as empty text after "nextId=".
 */
namespace ixranex.common.objects
{
	public class DeployCardAction :	AAction
	{
		internal int unitId;
		internal int? nextUnitId;

		public DeployCardAction (int unitId, int? nextUnitId)
		{
			actionId = DEPLOY_CARD;
			this.unitId = unitId;
			this.nextUnitId = nextUnitId;
		}

		public override string ToString ()
		{
			return "DeployCard id=" + unitId + ", nextId=" + nextUnitId;
		}
	}
}
