/*
 * Tower that keeps up to count soldiers of heroId on guard. While enemies exist, Update fills a
 * progress bar, and once the timer passes time it drops dead soldiers from listUnit and summons
 * replacements at summonPos, each sent to a free point from getDefPos. initFirst sets the first
 * wait, later waits use timeDeployed, and rePool clears the list and timer for reuse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ixranex.common;
using weldarel.game.hero;

public class TowerSoldier : Tower
{
    public int heroId;
    public int count;
    public float timeDeployed;
    public float timeDeployedFirst;
    public Transform summonPos;
    public Transform[] defPos;
    private List<Soldier> listUnit = new List<Soldier>();
    public HealthBar progessSummon;

    public override void die()
    {
        base.die();
        progessSummon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the first defPos that no listed soldier already guards, using Vector3 ==
    /// (approximate). When every point is taken it falls back to defPos[0], so defPos needs at
    /// least one entry.
    /// </summary>
    public Transform getDefPos()
    {
        for (int i = 0; i < defPos.Length; i++)
        {
            bool isBusy = false;
            for (int j = 0; j < listUnit.Count; j++)
            {
                if (defPos[i].position == listUnit[j].posDefense)
                {
                    isBusy = true;
                    break;
                }
            }
            if (!isBusy)
            {
                return defPos[i];
            }
        }
        return defPos[0];
    }
    public override void initFirst()
    {
        base.initFirst();
        // Only the first summon waits timeDeployedFirst; Update switches time to timeDeployed
        // after each summon.
        time = timeDeployedFirst;
    }

    public override void rePool()
    {
        base.rePool();

        ani.gameObject.SetActive(true);
        transform.FindChild("Building_destroyed").gameObject.SetActive(false);
        progessSummon.gameObject.SetActive(true);
        listUnit.Clear();
        t = 0;
    }

    /// <summary>
    /// Returns true when below count without pruning; otherwise removes dead soldiers and returns
    /// whether any were removed.
    /// </summary>
    public bool checkSummonUnit()
    {
        if (listUnit.Count < count) {
            return true;
        }
        bool result = false;
        for (int j = 0; j < listUnit.Count; j++)
        {
            if (listUnit[j].health <= 0)
            {
                listUnit.RemoveAt(j);
                j--;
                result = true;
            }
        }
        return result;
    }

    void Update () {
        if (freeze) return;
        
        if (health > 0)
        {
            if (gameControll.hasEnemy(!team1))
            {
                t += Time.deltaTime;
                // Fill ratio for the bar, capped at 1: with time 5, t 2.5 gives 0.5 and t 6 gives
                // 1.
                float scale = t / time;
                if (scale > 1)
                {
                    scale = 1;
                }
                progessSummon.updateProcessHP(transform.localScale, scale);

                if (t > time)
                {
                    // Dead soldiers are pruned first, so their slots are refilled and their
                    // defense points count as free again.
                    for (int n = 0; n < listUnit.Count; n++)
                    {
                        if (listUnit[n].health <= 0)
                        {
                            listUnit.RemoveAt(n);
                            n--;
                        }
                    }
                    // When the list is full, t stays above time, so this check repeats every frame
                    // and a death is refilled at once.
                    if (listUnit.Count < count) {
                        t = 0;
                        ani.AnimationName = "Attack";

                        // Each new soldier is added before the next getDefPos call, so successive
                        // summons get distinct points.
                        for (int i = listUnit.Count; i < count; i++)
                        {

                            Transform freePos = getDefPos();
                            Soldier hero = (Soldier)gameControll.initPlayer(team1, heroId, summonPos.position, level);
                            hero.defensePos = true;
                            hero.posDefense = freePos.position;
                            listUnit.Add(hero);
                        }
                        time = timeDeployed;
                    }
                }
            }
            else
            {
                // With no enemies the timer restarts, so a summon needs time seconds of unbroken
                // enemy presence.
                t = 0;
            }  
        }
    }
}
