/*
 * Position-update event; UnitController.moveTo jumps the unit straight to pos.
 */
using ixranex.common;

namespace ixranex.common.objects
{
	public class MoveAction : AAction
	{
		public Position pos;

		public MoveAction (Position pos)
		{
			actionId = MOVE;
			this.pos = pos;
		}

		public override string ToString ()
		{
			return "move: x=" + pos.x + ", y=" + pos.y;
		}
	}
}
