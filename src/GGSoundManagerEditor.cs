/*
 * Plays sound effects from per-clip pools of child objects and controls a music source that
 * persists across scenes. playSFX groups instances under a child named GGClip_ plus the clip name.
 * It reuses an inactive instance or, below maxSFX, makes a new one from poolSFX loaded with the
 * clip from Resources/Sounds. Update clears inactive pooled instances every timeClearPool seconds
 * and clears active ones too when the loaded scene changes. Music starts muted if GGSoundManager
 * reports it off.
 */
using UnityEngine;

public class GGSoundManagerEditor : MonoBehaviour {

    public string currentScene;
    public AudioSource sourceAudio;

    public GameObject poolSFX;
    private float time;
    private float timeClearPool=5;
    /// <summary>
    /// Cap on instances per clip group. When five instances exist and all are active, the request
    /// is dropped without playing.
    /// </summary>
    private float maxSFX=5;
    private void Awake()
    {
        if (GGSoundManager.getInstance().isMusicOn == 0)
        {
            sourceAudio.mute = true;
        }
        DontDestroyOnLoad(this.transform.gameObject);
    }
    void Start()
    {
        currentScene = Application.loadedLevelName;
    }
    void Update()
    {
        // A scene change is detected by comparing scene names each frame, and it clears pooled
        // instances whether they are active or not.
        if (!Application.loadedLevelName.Equals(currentScene))
        {
            currentScene = Application.loadedLevelName;
            clearSound(true);
        }
        time += Time.deltaTime;
        if (time >= timeClearPool)
        {
            time = 0;
            clearSound();
        }
    }
    public void MuteMusic()
    {
        if (sourceAudio.mute == true)
        {
            sourceAudio.mute = false;

        }
        else
        {
            sourceAudio.mute = true;

        }

    }
    public void playSFX(string clipname)
    {
        if (GGSoundManager.getInstance().isSFXOn == 1)
        {
            Transform parentClip = this.transform.FindChild("GGClip_" + clipname);
            GameObject pClip;
            if (parentClip == null)
            {
                pClip = new GameObject("GGClip_" + clipname);
                pClip.transform.parent = this.transform;
            }
            else
            {
                pClip = parentClip.gameObject;
            }
            Transform actClip = null;
            int countChild = pClip.transform.childCount;
            foreach (Transform tran in pClip.transform)
            {
                if (!tran.gameObject.activeSelf)
                {
                    actClip = tran;
                    break;
                }
            }
            if (actClip == null)
            {
                // No inactive instance was found, so a new one is made, but only while the group
                // holds fewer than maxSFX children.
                if(countChild<maxSFX)
                {
                    // The new instance is active from the start, so the reuse loop skips it until
                    // it is deactivated.
                    GameObject clone = Instantiate(poolSFX);
                    clone.name = "GGClip_" + clipname;
                    clone.transform.parent = pClip.transform;
                    AudioClip aClip = (AudioClip)Resources.Load("Sounds/" + clipname);
                    AudioSource aS = clone.GetComponent<AudioSource>();
                    aS.clip = aClip;
                    aS.Play();
                }
            }
            else
            {
                actClip.gameObject.SetActive(true);
                AudioSource aS = actClip.gameObject.GetComponent<AudioSource>();
                aS.Play();
            }
        }
    }
    public void clearSound(bool clearActive=false)
    {
        foreach (Transform tr in this.transform)
        {
            // The bound is childCount - 1, so the last child of each group is never destroyed; a
            // group of 3 loses at most its first two. Destroy is deferred to the end of the frame,
            // so the indices stay stable during the loop.
            for (int index = 0; index < tr.childCount - 1; index++)
            {
                Transform t = tr.GetChild(index);
                if (clearActive)
                {
                    Destroy(t.gameObject);
                }
                else if (!t.gameObject.activeSelf)
                {
                    Destroy(t.gameObject);
                }
            }
        }
    }
    public void onDestroy()
    {
        Destroy(this.transform.gameObject);
    }
}
