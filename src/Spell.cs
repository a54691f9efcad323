/*
 * Unit subclass for a spell that, once active, hits repeatedly until its lifetime runs out. Update
 * runs only while isDone is false. After every waitAttack seconds it calls hit, up to countRepeat
 * times. Once time seconds have passed, reset returns the spell to an idle, hidden state. hit gets
 * units from BattleGame.getUnitsInbound for the spell's team, position, rangeFocus and unitTarget.
 * It queues one GGDamageTarget per unit in lstAction, with the spell's damage and an effect chosen
 * by effectId.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spell : Unit
{
    public int countRepeat;
    public bool playHit;
    public float timeEffect;

    /// <summary>
    /// Starts true, so the spell stays idle until isDone is set to false.
    /// </summary>
    public bool isDone = true;
    private Animator ani;
    public Effect.EffectType effectId;
    private float tmpTime;
    private float tmpAttack;
    private int tmpCount;
    // Use this for initialization
    void Start()
    {
        ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDone)
        {
            tmpTime += Time.deltaTime;
            tmpAttack += Time.deltaTime;
            // The lifetime check comes first, so a hit due in the same frame the lifetime ends is
            // skipped.
            if (tmpTime >= time)
            {
                reset();
            }
            else
            {
                if (tmpAttack >= this.waitAttack)
                {
                    // After countRepeat hits, tmpAttack keeps growing, but no more hits happen
                    // until reset clears tmpCount.
                    if(countRepeat>tmpCount)
                    {
                        if (playHit)
                        {
                            ani.Play("Hit");
                        }
                        hit();
                        tmpAttack = 0;
                        tmpCount++;
                    }
                }
            }
        }

    }
   
    public override void setLevel(int level)
    {
        base.setLevel(level);
        if (effectId == Effect.EffectType.Freeze)
        {
            // Freeze spells gain 10% of their time per level above 1. With time 2 at level 3, the
            // time becomes 2 + 2 * 0.2 = 2.4.
            time +=  (time*((level-1)*0.1f));
        }
        if (sound_appear.Length > 0)
        {
            GGSoundManager.getInstance().playSFX(sound_appear);
        }
    }
    public override void reset()
    {
        base.reset();
        resetPoint();
        isDone = true;
        tmpTime = 0;
        tmpAttack = 0;
        tmpCount=0;
        if (ani != null)
        {
            ani.Play("Def");
        }
        // reset ends by deactivating the GameObject, so rePool also leaves the spell hidden.
        this.gameObject.SetActive(false);
    }
    public override void rePool()
    {
        base.rePool();
        reset();
    }
    public virtual void hit()
    {
        if (sound_atk.Length > 0)
        {
            GGSoundManager.getInstance().playSFX(sound_atk);
        }
        // BattleGame is looked up by name on every hit.
        BattleGame gameController = GameObject.Find("Game").GetComponent<BattleGame>();
        List<Unit> lstUnit = gameController.getUnitsInbound(team1,transform.position.x, transform.position.y, rangeFocus, unitTarget);
        for (int i = 0; i < lstUnit.Count; i++)
        {
            GGDamageTarget action = new GGDamageTarget();
            action.damage = this.damage;
            action.data = lstUnit[i];
            // RemovePoison, Freeze, Immortal and Invisible get their own effect objects, and
            // Freeze and Immortal take timeEffect as their duration. Any other effectId keeps the
            // default Effect the action was created with.
            if (effectId == Effect.EffectType.RemovePoison)
            {
                Effect effect = new Effect();
                effect.effectId = Effect.EffectType.RemovePoison;
                action.effect = effect;
            }
            else if (effectId == Effect.EffectType.Freeze)
            {
                EffectFreeze effect = new EffectFreeze();
                effect.timeFreeze = this.timeEffect;
                action.effect = effect;
            }
            else if (effectId == Effect.EffectType.Immortal)
            {
                EffectImmortal effect = new EffectImmortal();
                effect.timeImmortal = this.timeEffect;
                action.effect = effect;
            }
            else if (effectId == Effect.EffectType.Invisible)
            {
                EffectInvisible effect = new EffectInvisible();
                action.effect = effect;
            }
            gameController.lstAction.Add(action);
        }

    }
}
