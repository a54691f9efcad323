/*
 * Event asking the view to spawn effect effectId at pos; UnitController.addSkill places it
 * according to the effect's prefab name.
 */
namespace ixranex.common.objects
{
	public class AddSkillPrefabAction : AAction
	{
		public int effectId;
		public Position pos;
		public int blockEffect;

		public AddSkillPrefabAction (int effectId, Position pos, int blockEffect)
		{
			actionId = ADD_SKILL_EFFECT;
			this.effectId = effectId;
			this.pos = pos;
			this.blockEffect = blockEffect;
		}

		public override string ToString ()
		{
			return "addPrefab: id=" + effectId + ", x=" + pos.x + ", y=" + pos.y + ", blockEffect=" + blockEffect;
		}
	}
}
