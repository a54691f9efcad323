/// <summary>
/// An action queued on BattleGame.lstAction; it lands once its time (seconds) has run out.
/// </summary>
public class GGActionGame {
	public float time;
}
