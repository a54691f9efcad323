/*
 * Shows one unit in a popup: its name, type, level-scaled stats, and unlock or upgrade state, all
 * read from UserModel. init fills every label for a unit id. It is re-run after each change
 * (unlock, level up, star reset) so the view matches the saved data. Unlocking spends diamonds.
 * Levelling up spends stars and needs enough map progress. resetStar sets unit levels back to 1
 * and recomputes stars from map bonuses. Start opens the popup on the knight, so unit is set
 * before any button handler reads it.
 */
using UnityEngine;
using weldarel.util;
using UnityEngine.UI;

public class PopupUpLevelHero : ADownload {
    public Image icon;
    public Text labelName, labelType, labelTarget, labelHealth, labelDamage, labelArea, labelMoveSpeed, labelRange, labelDesc;
    public GameObject btnUnlock;
    public Text labelPrice, labelUpgrade, labelStar, labelNote;
    public Image btnUpgrade;
    /// <summary>
    /// The unit being shown. init sets it, and every button handler reads it.
    /// </summary>
    UnitModel unit;
    /// <summary>
    /// Saved level of the shown unit. The upgrade price and map-requirement arrays are indexed by
    /// it.
    /// </summary>
    int level;
	// Use this for initialization
	void Start () {
        init(HeroUnit.KNIGHT);
    }

    void Update() {
        // Refreshed every frame so the star count follows any spending.
        if (labelStar != null) {
            labelStar.text = ""+UserModel.star;
        }
    }
    public void resetStar() {
        // Sets the level of every id from 0 through 39 back to 1.
        for (int i=0; i<40; i++) {
            UserModel.setLvUnit(i, 1);
        }
        UserModel.star = 0;
        // Stars are rebuilt as one per earned bonus, with three bonus slots per map from 1 up to
        // levelMap. For example, two maps with bonuses 1 and 3 earned on the first and 2 on the
        // second give 3 stars.
        for (int i = 1; i <= UserModel.levelMap; i++) {
            if (UserModel.getBonusStar(i, 1) == 1)
                UserModel.star++;
            if (UserModel.getBonusStar(i, 2) == 1)
                UserModel.star++;
            if (UserModel.getBonusStar(i, 3) == 1)
                UserModel.star++;
        }
        UserModel.saveData();
        init(unit.id);
    }

    public void unlockUnit() {
        UnlockType ut = unit.unlock;
        // ut.data is this unit's diamond price. When the player is short, the shop opens and
        // nothing is spent.
        if (UserModel.diamon >= ut.data) {
            UserModel.diamon -= ut.data;
            UserModel.saveData();
            UserModel.unlockUnit(unit.id);
            init(unit.id);
        }
        else {
            showShop();
        }
    }

    public void close() {
        gameObject.SetActive(false);
    }

    public int getGoldUp() {
        // Example: level 1 gives 100, level 3 gives 300.
        return 100 + 100 * (level-1);
    }

    public void init(int unitId) {
        unit = UserModel.getUnit(unitId);

        icon.sprite = Util.createSpriteIconHero(unitId);

        level = UserModel.getLvUnit(unitId);

        // d feeds the health figure and h the damage figure. 80 and 14 remain for units that set
        // no values of their own.
        float d = 80, h = 14;
        // Rows are made visible again first because the popup is reused, and a previously shown
        // unit may have hidden them.
        labelDamage.transform.parent.gameObject.SetActive(true);
        labelHealth.transform.parent.gameObject.SetActive(true);
        labelTarget.transform.parent.gameObject.SetActive(true);
        labelRange.transform.parent.gameObject.SetActive(true);
        labelMoveSpeed.transform.parent.gameObject.SetActive(true);
        labelDesc.transform.parent.gameObject.SetActive(false);
        btnUnlock.gameObject.SetActive(false);
        if (unitId == HeroUnit.KNIGHT) {
            labelName.text = "士兵";
            labelType.text = "类型：军队";
            labelTarget.text = "陆军";
            labelRange.text = "2";
            labelMoveSpeed.text = "6";
        } else if (unitId == HeroUnit.WIZARD) {
            labelName.text = "弓箭手";
            labelType.text = "类型：军队";
            labelTarget.text = "陆军&空军";
            labelRange.text = "15";
            labelMoveSpeed.text = "5";
            d = 28;
            h = 16;
        } else if (unitId == HeroUnit.CATAPULT) {
            labelName.text = "弩炮";
            labelType.text = "类型：军队";
            labelTarget.text = "建筑";
            labelRange.text = "25";
            labelMoveSpeed.text = "3";
            d = 150;
            h = 40;
        } else if (unitId == HeroUnit.DRAGON) {
            labelName.text = "巨龙";
            labelType.text = "类型：军队";
            labelTarget.text = "陆军&空军";
            labelRange.text = "2";
            labelMoveSpeed.text = "6";
            d = 400;
            h = 28;
        } else if (unitId == HeroUnit.HORSE) {
            labelName.text = "骑兵";
            labelType.text = "类型：军队";
            labelTarget.text = "陆军";
            labelRange.text = "4";
            labelMoveSpeed.text = "3.3";
            d = 600;
            h = 28;
        } else if (unitId == HeroUnit.BOMB) {
            labelName.text = "炸弹人";
            labelType.text = "类型：军队";
            labelTarget.text = "陆军";
            labelRange.text = "13";
            labelMoveSpeed.text = "8";
            d = 28;
            h = 40;
        } else if (unitId == HeroUnit.KAMIKADZE) {
            labelName.text = "毁灭者";
            labelType.text = "类型：军队";
            labelTarget.text = "建筑";
            labelRange.text = "3";
            labelMoveSpeed.text = "8";
            d = 15;
            h = 100;
        } else if (unitId == HeroUnit.DIRIGIBLE) {
            labelName.text = "气球";
            labelType.text = "类型：军队";
            labelTarget.text = "建筑";
            labelRange.text = "18";
            labelMoveSpeed.text = "1";
            d = 100;
            h = 40;
        } else if (unitId == HeroUnit.SPELL_FIRE_BOLD) {
            labelName.text = "火球术";
            labelType.text = "类型：法术";
            d = 0;
            h = 100;
        } else if (unitId == HeroUnit.SPELL_HEALER) {
            labelName.text = "回春术";
            labelType.text = "类型：法术";
            d = 4;
            h = 0;
        } else if (unitId == HeroUnit.SPELL_ICE_BOLD) {
            labelName.text = "冰弹";
            labelType.text = "类型：法术";
            d = 0;
            h = 5;
        } else if (unitId == HeroUnit.SPELL_RAGE) {
            labelName.text = "狂化";
            labelType.text = "类型：法术";
            d = 50;
            h = 30;
        } else if (unitId == HeroUnit.SPELL_SPEEDUP) {
            labelName.text = "急速";
            labelType.text = "类型：法术";
            d = 0;
            h = 0.25f;
        } else if (unitId == HeroUnit.SPELL_BUFF) {
            labelName.text = "不死族";
            labelType.text = "类型：法术";
            d = 0;
            h = 5;
        } else if (unitId == HeroUnit.UNDEAD) {
            labelName.text = "僵尸";
            labelType.text = "类型：法术";
            d = 28;
            h = 14;
            labelTarget.text = "陆军";
            labelRange.text = "2";
            labelMoveSpeed.text = "6";
        } else if (unitId == HeroUnit.MINI_HEALER) {
            labelName.text = "牧师";
            labelType.text = "类型：军队";
            d = 28;
            h = 14;
            labelTarget.text = "陆军&空军";
            labelRange.text = "6";
            labelMoveSpeed.text = "6";
        } else if (unitId == HeroUnit.SPELL_POISON) {
            labelName.text = "咒文";
            labelType.text = "类型：法术";
        } else if (unitId == HeroUnit.ROBOT) {
            labelName.text = "魔法傀儡";
            labelType.text = "类型：军队";
            labelTarget.text = "建筑";
            labelRange.text = "3";
            labelMoveSpeed.text = "2";
            d = 800;
            h = 40;
            labelDesc.text = "当爆炸摧毁两个小东西";
            labelDesc.transform.parent.gameObject.SetActive(true);
        } else if (unitId == HeroUnit.SPECTER) {
            labelName.text = "幽灵";
            labelType.text = "类型：军队";
            labelTarget.text = "陆军";
            labelRange.text = "2";
            labelMoveSpeed.text = "6";
            d = 80;
            h = 20;
            labelDesc.text = "特效：不可见";
            labelDesc.transform.parent.gameObject.SetActive(true);
        }
        // Each level past 1 adds scaleLv times the base. Example: d = 80, level 3, scaleLv 0.1
        // gives 80 + 80 * 0.2 = 96.
        float health = d + d * ((level - 1) * UserModel.scaleLv);
        float damage = h + h * ((level - 1) * UserModel.scaleLv);
        labelHealth.text = "" + health;
        labelDamage.text = "" + damage;
        // Spell ids then hide the rows that do not apply and reuse the scaled numbers in their own
        // text.
        if (unitId == HeroUnit.SPELL_FIRE_BOLD) {
            labelDamage.transform.parent.gameObject.SetActive(true);
            labelHealth.transform.parent.gameObject.SetActive(false);
            labelTarget.transform.parent.gameObject.SetActive(false);
            labelRange.transform.parent.gameObject.SetActive(false);
            labelMoveSpeed.transform.parent.gameObject.SetActive(false);
        }
        else if (unitId == HeroUnit.SPELL_HEALER) {
            // Total healing is the value times 30.
            labelDesc.text = "总共恢复" + health*30 + " HP";
            labelDesc.transform.parent.gameObject.SetActive(true);
            labelDamage.transform.parent.gameObject.SetActive(false);
            labelHealth.transform.parent.gameObject.SetActive(true);
            labelTarget.transform.parent.gameObject.SetActive(false);
            labelRange.transform.parent.gameObject.SetActive(false);
            labelMoveSpeed.transform.parent.gameObject.SetActive(false);
        } else if (unitId == HeroUnit.SPELL_ICE_BOLD) {
            // The scaled h value is shown here as a duration.
            labelDesc.text = "禁锢敌人：" + damage + "秒";
            labelDamage.text = "+" + damage +"   %";
            labelDesc.transform.parent.gameObject.SetActive(true);
            labelDamage.transform.parent.gameObject.SetActive(false);
            labelHealth.transform.parent.gameObject.SetActive(false);
            labelTarget.transform.parent.gameObject.SetActive(false);
            labelRange.transform.parent.gameObject.SetActive(false);
            labelMoveSpeed.transform.parent.gameObject.SetActive(false);
        } else if (unitId == HeroUnit.SPELL_RAGE) {
            labelDesc.text = "攻击速度：+" + health + "   %";
            labelDamage.text = "+" + damage + "   %";
            labelDesc.transform.parent.gameObject.SetActive(true);
            labelHealth.transform.parent.gameObject.SetActive(false);
            labelTarget.transform.parent.gameObject.SetActive(false);
            labelRange.transform.parent.gameObject.SetActive(false);
            labelMoveSpeed.transform.parent.gameObject.SetActive(false);
        } else if (unitId == HeroUnit.SPELL_SPEEDUP) {
            // The scaled h value goes into the move-speed row, which is the only stat row left
            // visible.
            labelMoveSpeed.text = "+" + damage + "" + "";
            labelDamage.transform.parent.gameObject.SetActive(false);
            labelHealth.transform.parent.gameObject.SetActive(false);
            labelTarget.transform.parent.gameObject.SetActive(false);
            labelRange.transform.parent.gameObject.SetActive(false);
            labelMoveSpeed.transform.parent.gameObject.SetActive(true);
        } else if (unitId == HeroUnit.SPELL_BUFF) {
            labelDesc.text = "无敌：" + damage +" 秒";
            // hideAllWithOutDesc leaves only the description row showing.
            hideAllWithOutDesc();
        } else if (unitId == HeroUnit.UNDEAD) {
            labelDesc.text = "召唤 5 个僵尸";
            labelDesc.transform.parent.gameObject.SetActive(true);
        } else if (unitId == HeroUnit.MINI_HEALER) {
            labelDesc.text = "每秒恢复80";
            labelDesc.transform.parent.gameObject.SetActive(true);
            labelDamage.transform.parent.gameObject.SetActive(false);
        } else if (unitId == HeroUnit.SPELL_POISON) {
            labelDesc.text = "把敌人带到你身边";
            hideAllWithOutDesc();
        } else if (unitId == 35) {
            labelName.text = "集火";
            labelType.text = "类型：法术";
            labelDesc.text = "为部队选个目标";
            hideAllWithOutDesc();
        }
        else if (unitId == 36) {
            labelName.text = "潜行";
            labelType.text = "类型：法术";
            labelDesc.text = "使军队进入隐身状态";
            hideAllWithOutDesc();
        }
        // The unlock state is applied after the stat sections and can hide what they showed.
        UnlockType ut = unit.unlock;
        if (ut.mType == UnlockType.TYPE.LEVEL_MAP) {
            int lv = ut.data;
            // When the required map is beyond the player's progress, stats are hidden and the
            // description names that map. For example, data 4 with levelMap 2 shows map 4.
            if (lv > UserModel.levelMap) {
                hideAllWithOutDesc();
                labelDesc.text = "解锁条件通过关卡" + lv;
                if (labelUpgrade != null)
                    labelUpgrade.transform.parent.gameObject.SetActive(false);
            }
            else {
                if (unit.canUpgrade) {
                    if (labelUpgrade != null)
                        labelUpgrade.transform.parent.gameObject.SetActive(true);
                } else {
                    if (labelUpgrade != null)
                        labelUpgrade.transform.parent.gameObject.SetActive(false);
                }
            }
        } else if (ut.mType == UnlockType.TYPE.DIAMON) {
            // A locked diamond unit shows only the unlock button with ut.data as its price. The
            // description row is hidden again after hideAllWithOutDesc turned it on.
            if (! UserModel.isUnlock(unitId)) {
                hideAllWithOutDesc();
                labelDesc.transform.parent.gameObject.SetActive(false);
                btnUnlock.SetActive(true);
                labelPrice.text = "" + ut.data;
                if (labelUpgrade != null)
                    labelUpgrade.transform.parent.gameObject.SetActive(false);
            } else {
                if (unit.canUpgrade) {
                    if (labelUpgrade != null)
                        labelUpgrade.transform.parent.gameObject.SetActive(true);
                } else {
                    if (labelUpgrade != null)
                        labelUpgrade.transform.parent.gameObject.SetActive(false);
                }
            }
        }

        // In the scene named TestScene, a unit listed in lstUnitBlock is shown as blocked,
        // overriding the unlock handling above.
        if (Application.loadedLevelName.Equals("TestScene") && UserModel.lstUnitBlock.Contains(unitId)) {
            hideAllWithOutDesc();
            labelDesc.text = "Unit blocked this level.";
        }

        if (labelUpgrade != null) {
            if (level < 5) {
                // priceUpgrade is indexed by the current level, so a level 2 unit shows entry 2.
                // From level 5 on, the label shows the maximum text.
                labelUpgrade.text = "" + unit.priceUpgrade[level];
            }
            else
                labelUpgrade.text = "最大";
            // canUpgrade checks only level and map progress; stars are checked later in levelUp.
            if (canUpgrade()) {
                labelNote.text = "";
                btnUpgrade.sprite = Util.createSprite("Images/Common/Button/button_green");
            }
            else {
                btnUpgrade.sprite = Util.createSprite("Images/Common/Button/button_grayscale");
                // The note names the required map only when the level is below 5 and map progress
                // is short of it.
                if (level >= 5 || UserModel.levelMap >= UserModel.arrLevelRequire[level])
                    labelNote.text = "";
                else
                    labelNote.text = "通过关卡" + UserModel.arrLevelRequire[level] + " 来升级这个单位";
            }
        }
        // The level suffix is added last, after every branch has set the name.
        labelName.text += " Lv." + level;
    }


    /// <summary>
    /// Hides the five stat rows and shows the description row; callers set the description text.
    /// </summary>
    public void hideAllWithOutDesc() {
        labelDamage.transform.parent.gameObject.SetActive(false);
        labelHealth.transform.parent.gameObject.SetActive(false);
        labelTarget.transform.parent.gameObject.SetActive(false);
        labelRange.transform.parent.gameObject.SetActive(false);
        labelMoveSpeed.transform.parent.gameObject.SetActive(false);
        labelDesc.transform.parent.gameObject.SetActive(true);
    }
    public void closeParent() {
        // Hides the parent object rather than this one, unlike close.
        transform.parent.gameObject.SetActive(false);
    }

    public bool canUpgrade() {
        // True only below level 5 once levelMap has reached arrLevelRequire[level].
        if (level < 5) {
            if (UserModel.levelMap >= UserModel.arrLevelRequire[level])
                return true;
            else
                return false;
        }
        else
            return false;
    }

    public void levelUp() {
        // Checks run in order: max level, then stars, then map progress, and the toast reports the
        // first that fails. Example: level 2 with 10 stars, priceUpgrade[2] of 6 and the map met
        // leaves 4 stars and stores level 3 before the popup is refreshed.
        if (level < 5) {
            int price = (int)unit.priceUpgrade[level];
            if (UserModel.star >= price) {
                if (UserModel.levelMap >= UserModel.arrLevelRequire[level]) {
                    UserModel.star -= price;
                    UserModel.saveData();
                    level++;
                    UserModel.setLvUnit(unit.id, level);
                    toastMsg("成功", 1);
                    init(unit.id);
                }
                else {
                    toastMsg("通关等级" + UserModel.arrLevelRequire[level] + "以升级该单位", 1);
                }

            } else {
                toastMsg("星星不足", 1);
            }
        }else {
            toastMsg("已满级", 1);
        }
        
    }
}
