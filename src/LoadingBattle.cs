using UnityEngine;

/// <summary>
/// The battle screen's loading panel: counts the resources loaded against the total to load.
/// </summary>
public class LoadingBattle : MonoBehaviour {
	public int totalRes;
	public int cntResLoaded;
}
