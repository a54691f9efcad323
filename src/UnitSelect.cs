/*
 * Entry in the hero selection list. init shows the unit's icon and default points. It locks the
 * entry when the unit is in lstUnitBlock, needs a higher map level than levelMap, or is a diamond
 * unlock not yet bought. Update rechecks diamond unlocks each frame and drives the focus highlight
 * and the level label. unitSelect opens the hero upgrade popup and, in TestScene, adds the unit to
 * UserModel.lstUnit when a slot is free.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class UnitSelect : MonoBehaviour
{
    public UnitModel unit;
    public Image icon;
    public Image focus;
    public Image imgLock;
    public Text point;
    public Text labelLv;
    public bool blockUnit;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (blockUnit)
        {
            // Only the diamond check can clear the lock here. Level-locked entries stay blocked
            // until init runs again.
            UnlockType type = unit.unlock;
            if (type.mType == UnlockType.TYPE.DIAMON && UserModel.isUnlock(unit.id))
            {
                imgLock.gameObject.SetActive(false);
                blockUnit = false;
            }
            // Blocked entries show focus and hide the level label.
            if (blockUnit)
            {
                focus.gameObject.SetActive(true);
                labelLv.gameObject.SetActive(false);
            }
            else
            {
                focus.gameObject.SetActive(false);
                labelLv.gameObject.SetActive(true);
            }

        }
        else
        {
            if (imgLock.gameObject.activeSelf)
            {
                focus.gameObject.SetActive(true);
            }
            // Unblocked entries are highlighted only when the unit is in lstUnit and the scene is
            // TestScene. This overrides the focus set just above for a visible lock image.
            if (!UserModel.lstUnit.Contains(unit.id) || !Application.loadedLevelName.Equals("TestScene"))
            {
                focus.gameObject.SetActive(false);
            }
            else
            {
                focus.gameObject.SetActive(true);
            }
        }
        labelLv.text = "Level " + UserModel.getLvUnit(unit.id);
    }
    public void init(UnitModel model)
    {
        unit = model;
        icon.sprite = weldarel.util.Util.createSpriteIconHero(unit.id);
        UnlockType type = unit.unlock;
        if (UserModel.lstUnitBlock.Contains(unit.id))
        {
            imgLock.gameObject.SetActive(true);
            blockUnit = true;
        }
        else
        {
            // A level lock compares type.data with levelMap: data 4 locks while levelMap is 3 and
            // stays open at levelMap 4.
            if (type.mType == UnlockType.TYPE.LEVEL)
            {
                int level = type.data;
                if (level > UserModel.levelMap)
                {
                    imgLock.gameObject.SetActive(true);
                    blockUnit = true;
                }
            }
            else if (type.mType == UnlockType.TYPE.DIAMON && !UserModel.isUnlock(unit.id))
            {
                imgLock.gameObject.SetActive(true);
                blockUnit = true;
            }
        }
        point.text = string.Empty + model.defPoint;

    }
    public void unitSelect()
    {
        GameObject.Find("PopupUpLevelHero").GetComponent<PopupUpLevelHero>().init(unit.id);
        // Units already chosen only open the popup, and nothing is removed from lstUnit here.
        if (UserModel.lstUnit.Contains(unit.id))
        {
        }
        else
        {
            if (Application.loadedLevelName.Equals("TestScene"))
            {
                // Capacity is MAX_UNIT, or MAX_UNIT + 1 when slotAdd is set. If MAX_UNIT were 4,
                // slotAdd would allow a fifth unit.
                if (UserModel.lstUnit.Count < UserModel.MAX_UNIT || (UserModel.slotAdd && UserModel.lstUnit.Count < UserModel.MAX_UNIT + 1))
                {
                    if (!blockUnit && !UserModel.lstUnitBlock.Contains(unit.id))
                    {
                        UserModel.lstUnit.Add(unit.id);
                        GameObject.Find("Game").GetComponent<BattleGame>().choseUnit();
                        focus.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
