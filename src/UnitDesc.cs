using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text fields for a unit's name, level, health and damage.
/// </summary>
public class UnitDesc : MonoBehaviour {

    public Text labelName;
    public Text labelLevel;
    public Text labelHealth;
    public Text labelDamage;
    // Use this for initialization
    void Start()
    {
        
	}
	// Update is called once per frame
	void Update () {
	
	}
}
