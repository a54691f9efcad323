using UnityEngine;

/// <summary>
/// Dresses a soldier for its side: the skeleton keeps its colours for team 1 and takes colorTeam2 otherwise.
/// </summary>
public class GGAvatarSpine : MonoBehaviour {
	public Color colorTeam2 = new Color(1, 0.6f, 0.6f);

	public void changeAvatar(bool team1){
		GetComponent<HeroAnimController>().SetColor(team1 ? Color.white : colorTeam2);
	}
}
