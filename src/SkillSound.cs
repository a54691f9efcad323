using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Holds the hit sound name only and plays nothing itself.
/// </summary>
public class SkillSound : MonoBehaviour {

	public string sound_hit;
	public SkillSound ()
	{
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
