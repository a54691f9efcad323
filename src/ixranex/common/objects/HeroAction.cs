using System.Collections.Generic;

namespace ixranex.common.objects
{
	/// <summary>
	/// All actions for one unit, identified by id, within a single simulation step.
	/// </summary>
	public class HeroAction
	{
		//Hành động trong 1 lượt 
		//*spawn
		//*move
		//*attack
		//*skill: 
		//*hp, mana change
		public int id;
		public IList<AAction> aAction;

		public HeroAction (int id)
		{
			this.id = id;
			this.aAction = new List<AAction> ();
		}

		public virtual void addAction (AAction action)
		{
			aAction.Add (action);
		}

		/// <summary>
		/// Returns null, so string concatenation of this object produces no text.
		/// </summary>
		public override string ToString ()
		{
			return null;
		}
	}
}
