using UnityEngine;

/// <summary>
/// Turns its own object off once the clip has finished, making the player free for reuse.
/// </summary>
public class SFXPool : MonoBehaviour
{
    public AudioSource sourceClip;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The null clip check keeps a player that was never given a clip from being disabled.
        if (sourceClip.clip != null && !sourceClip.isPlaying)
        {
            this.gameObject.SetActive(false);
        }

    }
}
