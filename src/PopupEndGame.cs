/*
 * Popup shown at the end of a battle. win shows the win panel and lists each unit used with its
 * count. It rates the game time as one to three stars and records the clear and the per-star bonus
 * flags in UserModel. It then lights the stars one by one and sets up the bonus bar and label.
 * lose shows the lose panel, reset reloads TestScene, and quit resumes music and returns to
 * LevelScene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using weldarel.util;

public class PopupEndGame : ADownload
{
    public GameObject objWin;
    public GameObject objLose;
    public GameObject contentUse;
    public GameObject goBonus;
    public GameObject goBtnAccept;
    public Text labelBonus;
    public Image bgBonus;
    public Image[] star;
    private bool runBonus;
    private float tmpBonus;
    public Animator aniGold;
    private float nextPercent;
    private float currentPercent;
    private int lastGold;
    /// <summary>
    /// totalBonus starts at three star bonuses and loses one diamonBonus for each earned star whose
    /// bonus was already claimed.
    /// </summary>
    private float totalBonus = UserModel.diamonBonus * 3;
    private float nextBonus = UserModel.diamonBonus * 3;

    // Use this for initialization
    void Start()
    {
        
    }

    public void reset()
    {
        LoadScene("TestScene");
    }
    public void addUnit()
    {
        // Adds one UnitUse prefab per entry of lstUnitUse, keyed by unit id with the count as
        // value. Each is parented under contentUse at zero position and unit scale.
        Dictionary<int, int> lst = GameObject.Find("Game").GetComponent<BattleGame>().lstUnitUse;
        foreach (int key in lst.Keys)
        {
            int value = lst[key];

            Object uniUseObj = Resources.Load("Prefabs/BattleScene/UnitUse");
            GameObject useObj = Instantiate(uniUseObj) as GameObject;
            useObj.transform.SetParent(contentUse.transform);
            useObj.transform.localScale = Vector3.one;
            useObj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            useObj.GetComponent<Image>().sprite = Util.createSpriteIconHero(key);
            useObj.GetComponentInChildren<Text>().text = string.Empty + value;
        }
    }
    public void win(float timeGame)
    {
        objLose.SetActive(false);
        objWin.SetActive(true);
        addUnit();
        int currentLv = UserModel.getLevel(UserModel.currentLevel);
        int starCount = 1;
        // At 90 or more the win gets 3 stars, from 60 to below 90 it gets 2, and anything lower
        // gets 1. A time of 75 gives 2.
        if (timeGame >= 90)
        {
            starCount = 3;
        }
        else if (timeGame >= 60)
        {
            starCount = 2;
        }
        UserModel.clearLevel(UserModel.currentLevel, starCount);
        // starCount is at least 1, so this branch always runs. getBonusStar returning 0 means the
        // bonus is unclaimed, and setBonusStar marks it claimed. The checks run in order, so the
        // last earned star decides the fill and nextBonus. In a 3-star win where stars 1 and 2
        // were claimed before and star 3 is new, the fill ends at 0.33 and nextPercent and
        // nextBonus at 0.
        if (starCount >= 1)
        {
            if (UserModel.getBonusStar(UserModel.currentLevel, 1) == 0)
            {
                nextPercent = 0.66f;
                nextBonus = 10;
                UserModel.setBonusStar(UserModel.currentLevel, 1);
            }
            else
            {
                bgBonus.fillAmount = 0.66f;
                totalBonus = totalBonus - UserModel.diamonBonus;
            }
        }
        if (starCount >= 2)
        {
            if (UserModel.getBonusStar(UserModel.currentLevel, 2) == 0)
            {
                nextPercent = 0.33f;
                nextBonus = 5;
                UserModel.setBonusStar(UserModel.currentLevel, 2);
            }
            else
            {
                bgBonus.fillAmount = 0.33f;
                totalBonus = totalBonus - UserModel.diamonBonus;
            }
        }
        if (starCount == 3)
        {

            if (UserModel.getBonusStar(UserModel.currentLevel, 3) == 0)
            {
                nextPercent = 0;
                nextBonus = 0;
                UserModel.setBonusStar(UserModel.currentLevel, 3);
            }
            else
            {
                bgBonus.fillAmount = 0;
                totalBonus = totalBonus - UserModel.diamonBonus;
            }
        }
        labelBonus.text = string.Empty + totalBonus;
        for (int index = 0; index < starCount; index++)
        {
            // Schedules runStar0, runStar1 and runStar2 at 0, 0.5 and 1 second. Only those three
            // methods exist, so starCount must stay at 3 or below.
            Invoke("runStar" + index, index * 0.5f);
        }
        // Here the fill reaches 0 only when star 3 was earned with its bonus already claimed,
        // unless the bar started at 0.
        if (bgBonus.fillAmount == 0)
        {
            labelBonus.text = "Empty";
        }
        else
        {
            // runBonus is set only when nextBonus is below totalBonus, and the current fill is
            // stored as the starting point.
            if (nextBonus < totalBonus)
            {
                runBonus = true;
                currentPercent = bgBonus.fillAmount;
            }
        }
    }
    public void runAnimation()
    {
    }
    public void runStar0()
    {
        star[0].color = Color.white;
    }
    public void runStar1()
    {
        star[1].color = Color.white;

    }
    public void runStar2()
    {
        star[2].color = Color.white;

    }
    public void lose()
    {
        objLose.SetActive(true);
        objWin.SetActive(false);
    }
    public void quit()
    {
        GGSoundManager.getInstance().resumeMusic();
        LoadScene("LevelScene");
    }
    // Update is called once per frame
    void Update()
    {
        if (runBonus)
        {
        }
    }
}
