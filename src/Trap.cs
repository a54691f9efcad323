/*
 * Trap that, while alive and not done, queues a GGDamageRadius action on gameControll every
 * waitAttack seconds whenever a target is found, with poison added for that effect type. After
 * repeat attacks it is done, waits time seconds, then shows its destroyed child with health 0.
 * rePool restores a fresh trap.
 */
using UnityEngine;
using Spine.Unity;
using ixranex.common;
using System;

public class Trap : Unit
{
    private float t;
    private float tWaitAtk;
    private Unit data;
    private BattleGame gameControll;
    public SkeletonAnimation ani;
    private bool isDone;
    public int repeat;
    private int tmpReat;
    public Effect.EffectType effectId;

    // Use this for initialization
    void Start()
    {
        // Starting the cooldown full lets the first attack fire on the first frame a target
        // appears.
        tWaitAtk = waitAttack;
        data = GetComponent<Unit>();
        gameControll = GameObject.Find("Game").GetComponent<BattleGame>();
        ani.state.Complete += HandleComplete;
    }
    public void show()
    {
        ani.gameObject.SetActive(true);
    }
    public override void die()
    {
        base.die();
        ani.gameObject.SetActive(false);
        transform.FindChild("Building_destroyed").gameObject.SetActive(true);
        // Gold is granted only here; the timed expiry in Update calls base.die and skips it.
        gameControll.showGold(point, transform.position);
        isDone = true;
        t += time * 2;
        health = 0;
    }

    public override void setLevel(int level)
    {
        base.setLevel(level);
        // Skin name comes from the level: for example, level 3 selects "Lvl3".
        string idSkin = "Lvl" + level;
        ani.skeleton.SetSkin(idSkin);
    }

    public override void rePool()
    {
        base.rePool();
        ani.gameObject.SetActive(true);
        transform.FindChild("Building_destroyed").gameObject.SetActive(false);
        isDone = false;
        t = 0;
        tmpReat = 0;
    }

    void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Returns to Idle only when the state's string form equals "Attack"; other completions
        // leave the animation as it is.
        if (!state.ToString().Equals("Attack")) return;
        ani.AnimationName = "Idle";
    }
    // Update is called once per frame
    void Update()
    {
        if (freeze) return;
        if (health > 0)
        {
            if (!isDone)
            {
                Unit target = gameControll.getUnitCanAtk(!team1, data);

                tWaitAtk += Time.deltaTime;
                // A tmpReat above 0 means a repeat sequence has started, so the remaining attacks
                // fire even after the target is gone.
                if (tmpReat > 0 || target != null)
                {
                    if (tWaitAtk >= waitAttack)
                    {
                        tWaitAtk = 0;
                        ani.gameObject.SetActive(true);
                        ani.AnimationName = "Attack";
                        if (sound_atk.Length > 0)
                        {
                            GGSoundManager.getInstance().playSFX(sound_atk);
                        }
                        // Counts attacks toward repeat. With repeat 3, the third attack sets
                        // tmpReat to 3 and marks the trap done. With repeat 0 the count never
                        // moves, and the trap keeps attacking while targets exist.
                        if (repeat > tmpReat)
                        {
                            tmpReat++;
                            if (repeat == tmpReat)
                            {
                                isDone = true;
                            }
                        }

                        // The hit is queued on gameControll.lstAction, carrying this trap's
                        // damage, position, radius, team and target.
                        GGDamageRadius action = new GGDamageRadius();
                        action.damage = damage;
                        action.pos = transform.position;
                        action.damgeRadius = damageRadius;
                        action.time = waitAttack;
                        action.team1 = team1;
                        action.unitTarget = unitTarget;

                        // Only the Poison type adds an effect, carrying the same damage with
                        // timePer set to waitAttack.
                        if(effectId == Effect.EffectType.Poison)
                        {
                            EffectPoison effect = new EffectPoison();
                            effect.damage = damage;
                            effect.timePer = waitAttack;
                            action.effect = effect;
                        }

                        gameControll.lstAction.Add(action);
                    }
                }


            }
            else
            {
                t += Time.deltaTime;
                if (t > time)
                {
                    tmpReat = 0;
                    // This calls base.die rather than the override, so the timed expiry gives no
                    // gold.
                    base.die();
                    ani.gameObject.SetActive(false);
                    transform.FindChild("Building_destroyed").gameObject.SetActive(true);
                    health = 0;
                }
            }
        }
    }


}
