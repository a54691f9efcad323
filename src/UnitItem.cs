using UnityEngine;
using UnityEngine.UI;
using weldarel.util;

/// <summary>
/// One slot in the battle's unit bar. init fills the slot with a UnitModel and slot index, or
/// empties it when given null. Update refreshes the point label from the model each frame.
/// unitClick asks BattleGame to select this slot or, on an empty slot with the lock sprite, to open
/// the buy dialog.
/// </summary>
public class UnitItem : MonoBehaviour
{
    public Image icon;
    public Text labelCount;
    public Image imgCountDown;
    public GameObject objPoint;
    private UnitModel unit;
    private float tmpTime;
    private int index;
    // Use this for initialization
    void Start()
    {

    }
    public void unlock()
    {
        icon.sprite = Util.createSpriteIconHero(2);
        icon.gameObject.SetActive(false);
    }
    public void lockUnit()
    {
        icon.sprite = weldarel.util.Util.createSprite("Images/BattleScene/lock");
        icon.gameObject.SetActive(true);
    }
    public void reset()
    {
        unit = null;
        icon.gameObject.SetActive(false);
        objPoint.SetActive(false);
    }
    /// <summary>
    /// index is stored only when a unit is given. An empty slot keeps its previous index.
    /// </summary>
    public void init(int index, UnitModel unit)
    {
        if (unit == null)
        {
            this.unit = null;
            icon.gameObject.SetActive(false);
            objPoint.SetActive(false);
        }
        else
        {
            this.unit = unit;
            icon.gameObject.SetActive(true);
            objPoint.SetActive(true);
            icon.sprite = Util.createSpriteIconHero(unit.id);
            this.index = index;
            labelCount.text = string.Empty + unit.pointUnit;
            imgCountDown.fillAmount = 0;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The label follows pointUnit live, so changes made to the shared model elsewhere show up
        // the next frame.
        if (unit != null)
        {
            labelCount.text = string.Empty + unit.pointUnit;
        }
    }
    public void unitClick()
    {
        if (unit != null)
        {
            GameObject.Find("Game").GetComponent<BattleGame>().selectUnit(index);
        }
        else
        {
            // This relies on the sprite being named lock, as loaded from Images/BattleScene/lock
            // by lockUnit. reset and a null init hide the icon but keep its sprite, so a slot that
            // was locked still opens the buy dialog.
            if (icon.sprite.name.Equals("lock"))
            {
                GameObject.Find("Game").GetComponent<BattleGame>().showBuy();
            }
        }

    }
}
