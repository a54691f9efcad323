using ixranex.common.objects;

/// <summary>
/// The action codes BattleScene.processBattle switches on, under the names AAction gives them.
/// </summary>
public class ConstActionId {
	public const int UPDATE_TEAM_MANA = AAction.UPDATE_TEAM_MANA;
	public const int HERO_SUMMON = AAction.SUMMON;
	public const int MOVE = AAction.MOVE;
	public const int SKILL = AAction.SKILL;
	public const int BE_ATTACK = AAction.BE_ATTACK;
	public const int BUFF_POINT = AAction.BE_BUFF_POINT;
	public const int ADD_SKILL_PREFAB = AAction.ADD_SKILL_EFFECT;
	public const int SPECIAL_EFFECT = AAction.BE_EFFECT;
	public const int UPDATE_HERO = AAction.UPDATE_SKILL;
	public const int DEPLOY_CARD = AAction.DEPLOY_CARD;
}
