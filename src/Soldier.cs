/*
 * A battlefield unit that picks a target each frame: the nearest enemy, or for healers the ally
 * chosen by the controller. It walks toward that target over a node grid and attacks when in
 * range. Update drives this in order: the show-in delay, the post-attack delay, checking and
 * choosing a target, then either attacking or moving through moveToPosGrid, getNextNode and
 * moveToPos. Attacks run as coroutines that spawn pooled projectiles and queue damage actions on
 * the BattleGame's lstAction list. Status effects are kept in lstEffect by type; rage and haste
 * scale stats and are undone by restoring values from lstPoint.
 */
using weldarel.util;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Soldier : Unit
{
    /// <summary>
    /// When set, damage is queued negated and targets come from getUnitNearestHealer, so attacks
    /// heal.
    /// </summary>
    public bool isHealer;
    public GameObject shot;
    /// <summary>
    /// Zero means a direct hit; any other value is the pool id of the projectile or skill object
    /// spawned per attack.
    /// </summary>
    public int rangeId;
    /// <summary>
    /// Makes the unit call die right after its first attack lands.
    /// </summary>
    public bool deathAfterAtk;

    private HeroAnimController aniUnit;
    private BattleGame gameControll;
    public Vector3 posDefense;
    public bool defensePos;
    public float timeShow = 0;
    private Unit data = null;
    public float speedMove = 1;
    public float speedAtk = 1f;
    /// <summary>
    /// While true, neither pingUnit nor moveToPos drops the current target.
    /// </summary>
    public bool lockTarget;

    /// <summary>
    /// Current target. Update clears it and looks for a new one when it dies, is on the wrong side,
    /// or cannot be attacked.
    /// </summary>
    public Unit unitNear;
    private GGPathfinding pathFinding;
    /// <summary>
    /// Name of the animation last started. It gates PlayAnimation, and "Die" marks the unit as dead
    /// until rePool empties it.
    /// </summary>
    private string currentStatus = string.Empty;

    // event spine
    public UnityEvent[] eventDie;
    public UnityEvent[] eventAppear;
    public UnityEvent[] eventRun;
    void Start()
    {
        // The controller is found by the object name "Game". tmpAttack starts at time so the first
        // attack in range fires at once.
        GetComponent<GGSorting>().autoSort = true;
        aniUnit = GetComponent<HeroAnimController>();
        gameControll = GameObject.Find("Game").GetComponent<BattleGame>();
        data = GetComponent<Unit>();
        currentStatus = string.Empty;
        tmpAttack = time;
        pathFinding = GetComponent<GGPathfinding>();
        defShader = Shader.Find("Spine/Skeleton");
    }

    /// <summary>
    /// Seconds since the last attack, compared against time in Update.
    /// </summary>
    private float tmpAttack;
    /// <summary>
    /// Seconds spent in the show-in phase, capped at timeShow.
    /// </summary>
    private float tmpTimeShow;
    /// <summary>
    /// Non-zero only after an attack. It counts up from waitAttack to timeAni and blocks Update
    /// meanwhile.
    /// </summary>
    private float tmpDelayAttack;
    private float tmpRefesh;
    public override void setLevel(int level)
    {
        base.setLevel(level);
        aniUnit = GetComponent<HeroAnimController>();
        // Skins are named by level, for example level 3 selects "Lvl3". Setting initialSkinName
        // too keeps that skin if the skeleton is rebuilt.
        aniUnit.skeletonAnim.skeleton.SetSkin("Lvl" + level);
        aniUnit.skeletonAnim.initialSkinName = "Lvl" + level;
    }

    public override void freezeUnit()
    {
        base.freezeUnit();
        // Zero time scale pauses the animation. Update also returns early while freeze is set.
        aniUnit.TimeScale = 0f;
    }

    public override void unfreezeUnit()
    {
        base.unfreezeUnit();
        aniUnit.TimeScale = 1f;
    }

    // build Effect
    public void buffRage(EffectRage effRage)
    {
        // Percent boosts are applied to the current values. With percentDamage 20, damage 100
        // becomes 120. With percentSpeedAtk 25, time 2 becomes 1.5 and speedAtk 1 becomes 1.25.
        damage += damage * (effRage.percentDamage / 100f);
        time -= time * (effRage.percentSpeedAtk / 100f);
        waitAttack -= waitAttack * (effRage.percentSpeedAtk / 100f);
        timeAni -= timeAni * (effRage.percentSpeedAtk / 100f);
        speedAtk += speedAtk * (effRage.percentSpeedAtk / 100f);
    }

    public void removeRage(EffectRage effRage)
    {
        // Values are restored from the lstPoint snapshot rather than by reversing the percentages,
        // and speedAtk returns to 1.
        damage = lstPoint["damage"];
        time = lstPoint["time"];
        timeAni = lstPoint["timeAni"];
        waitAttack = lstPoint["waitAttack"];
        resetDame();
        speedAtk = 1;
    }

    public void buffHaste(EffectRage effRage)
    {
        // The ratio is computed before speed changes, and percentSpeedMove is added to speed as a
        // flat amount. With speed 2 and percentSpeedMove 1, p is 1.5, speed becomes 3 and
        // speedMove goes from 1 to 2.5.
        float p = (speed + effRage.percentSpeedMove) / speed;
        speed += effRage.percentSpeedMove;
        speedMove += p;
    }

    public void removeHaste(EffectRage effRage)
    {
        speed = lstPoint["speed"];
        speedMove = 1;
    }

    public override void addEffect(Effect effect)
    {
        // A second effect of a type already present is not stored. For rage, haste and immortal it
        // restarts the existing effect's timer, and other types are ignored.
        if (lstEffect.ContainsKey(effect.effectId))
        {
            if (effect.effectId == Effect.EffectType.Rage){
                ((EffectRage)lstEffect[effect.effectId]).tmpRage = 0;
            }
            else if (effect.effectId == Effect.EffectType.Haste){
                ((EffectRage)lstEffect[effect.effectId]).tmpRage = 0;
            }
            else if (effect.effectId == Effect.EffectType.Immortal)
            {
                ((EffectImmortal)lstEffect[effect.effectId]).tmpImmortal = 0;
            }
            return;
        }

        // Effects are only applied to living units. Haste is carried as an EffectRage, the same
        // class as rage.
        if (!lstEffect.ContainsKey(effect.effectId) && health > 0)
        {
            lstEffect.Add(effect.effectId, effect);

            if (effect.effectId == Effect.EffectType.Poison){
                poisonUnit();
            }
            else if (effect.effectId == Effect.EffectType.Freeze){
                freezeUnit();
            }
            else if (effect.effectId == Effect.EffectType.Rage){
                rageUnit();

                EffectRage effRage = (EffectRage)effect;
                buffRage(effRage);
            }
            else if (effect.effectId == Effect.EffectType.Haste)
            {
                hasteUnit();
                EffectRage effRage = (EffectRage)effect;
                buffHaste(effRage);
            }
            else if (effect.effectId == Effect.EffectType.Immortal)
            {
                immortalUnit();
            }
        }
    }

    public override void removeEffect(Effect.EffectType effectId)
    {
        // Unknown ids are ignored. The entry is removed before its stat changes are undone.
        if (lstEffect.ContainsKey(effectId)) 
        {
            Effect effect = lstEffect[effectId];
            lstEffect.Remove(effectId);
            if (effectId == Effect.EffectType.Poison)
            {
                unPoisonUnit();
            }
            else if (effectId == Effect.EffectType.Freeze)
            {
                unfreezeUnit();
            }
            else if (effectId == Effect.EffectType.Rage)
            {
                unRageUnit();
                EffectRage effRage = (EffectRage)effect;
                removeRage(effRage);
            }
            else if (effectId == Effect.EffectType.Haste){
                unHasteUnit();
                EffectRage effRage = (EffectRage)effect;
                removeHaste(effRage);
            }
            else if (effectId == Effect.EffectType.Immortal)
            {
                unImmortalUnit();
            }
        }
    }

    public override void initData(bool team1)
    {
        base.initData(team1);
        GGAvatarSpine unitSprite = GetComponent<GGAvatarSpine>();
        if (unitSprite != null)
        {
            unitSprite.changeAvatar(team1);
        }
        // The appear sound plays only if one is configured. All appear events then run in array
        // order.
        if (sound_appear.Length > 0)
        {
            GGSoundManager.getInstance().playSFX(sound_appear);
        }

        for (int i = 0; i < eventAppear.Length; i++) {
            eventAppear[i].Invoke();
        }
    }

    public override void hit(float damage)
    {
        base.hit(damage);

        // Once the unit is in "Die" status, further hits do not start death damage again.
        if (currentStatus.Equals("Die"))
            return;

        if (this.health <= 0)
        {
            this.deathDamageAction();
        }
    }

    public void deathDamageAction()
    {
        if (deathDamage > 0)
        {
            // With no radius, the death damage goes to unitNear at once. Otherwise it hits an area
            // around this unit after waitAttack, filtered by team and unitTarget.
            if (deathDamageRadius == 0)
            {
                GGDamageTarget damageImpact = new GGDamageTarget();
                damageImpact.time = 0;
                damageImpact.damage = deathDamage;
                damageImpact.data = this.unitNear;
                gameControll.lstAction.Add(damageImpact);
            }
            else
            {
                GGDamageRadius radiusDamage = new GGDamageRadius();
                radiusDamage.damage = deathDamage;
                radiusDamage.pos = this.transform.position;
                radiusDamage.damgeRadius = deathDamageRadius;
                radiusDamage.time = waitAttack;
                radiusDamage.team1 = this.team1;
                radiusDamage.unitTarget = this.unitTarget;
                gameControll.lstAction.Add(radiusDamage);
            }
        }
    }

    public void PlayAnimation(string status, float timeScale, bool loop = true)
    {
        // Repeating the same status is ignored, except for attacks, so "Attack_1" restarts on
        // every swing.
        if (status.Equals(currentStatus) && !currentStatus.Contains("Attack"))
            return;

        // "Die" is terminal until rePool clears currentStatus.
        if (currentStatus.Equals("Die"))
            return;

        // Air units stay in their run loop instead of dropping to idle.
        if (data.unitType == TypeUnit.Air && currentStatus.Contains("Run") && status.Contains("Idle"))
            return;

        // Run events fire only when the unit switches into a run animation, not on every run
        // frame.
        if (!currentStatus.Contains("Run") && status.Contains("Run"))
        {
            for (int i = 0; i < eventRun.Length; i++)
            {
                eventRun[i].Invoke();
            }
        }
        currentStatus = status;
        aniUnit.AnimationName(status, timeScale, loop);

        // Setting the alpha after every animation change keeps invisible units faded.
        if (invisible)
            aniUnit.Alpha = 0.25f;
        else
            aniUnit.Alpha = 1;
    }

    public override void die()
    {
        base.die();

        // The status guard makes the death sequence run only once per life.
        if (!currentStatus.Equals("Die"))
        {
            PlayAnimation("Die", 1, false);

            health = 0;

            // gold
            if (!team1)
            {
                // Gold is shown only when a unit that is not on team1 dies.
                gameControll.showGold(point, transform.position);
            }

            for (int i = 0; i < eventDie.Length; i++)
            {
                eventDie[i].Invoke();
            }

            // clear pool
            rePool();

            // deactive after second
           
            Invoke("clearHero", 3);
        }
    }

    public override void rePool()
    {
        base.rePool();

        if (lastNode != null)
        {
            // This frees the reserved grid node with the same call moveToPosGrid uses when leaving
            // a node.
            gameControll.updateGrid(this, lastNode, true);
        }
        currentStatus = string.Empty;
        defensePos = false;
        lastNode = null;
        unitNear = null;
        if (aniUnit != null)
            aniUnit.TimeScale = 1f;

        speedMove = 1;
        speedAtk = 1;
        resetPoint();
        clearEffect();

        if (healthBar != null)
            healthBar.gameObject.SetActive(false);
    }

    public override void reset()
    {
        base.reset();
        if (aniUnit != null)
        {
            PlayAnimation("Idle", 1, false);
        }

        // These counters are reset so a reused unit can attack at once and has no pending delay.
        tmpAttack = time;
        tmpDelayAttack = 0;
        tmpTimeShow = 0;
        lstEffect.Clear();
    }

    public void clearHero()
    {
        aniUnit.Alpha = 1f;
        aniUnit.AnimationNameNew("Idle", true);
        // The unit is moved far off-screen before it is deactivated.
        transform.position = new Vector3(-10000, 0);
        tmpAttack = time;
        tmpDelayAttack = 0;
        tmpTimeShow = 0;
        Invoke("waitClear", 1);
    }

    public void waitClear()
    {
        gameObject.SetActive(false);
    }

    public void focusTargetNear()
    {
        Unit target = gameControll.getUnitNearest(!team1, this.data, null);

        if (target != null)
        {
            if (transform.position.x < target.transform.position.x)
            {
                // Negative x scale faces right. This follows the same convention as moveToPos and
                // the attack facing in Update.
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    public void addDamageBattle(float time)
    {

        // The time argument delays the hit, and attackTarget passes the arrow's flight time so
        // damage lands on arrival. Healers negate the value, so damage 30 is queued as -30.
        if (damageRadius == 0)
        {
            GGDamageTarget damageImpact = new GGDamageTarget();
            damageImpact.time = time;


            if (isHealer)
                damageImpact.damage = -damage;
            else
                damageImpact.damage = damage;

            damageImpact.data = unitNear;
            gameControll.lstAction.Add(damageImpact);
        }
        else
        {
            GGDamageRadius radiusDamage = new GGDamageRadius();
            if (isHealer)
                radiusDamage.damage = -damage;
            else
                radiusDamage.damage = damage;
            // Area damage is centred on the target's hit point rather than on this unit.
            radiusDamage.pos = unitNear.getHitPos().transform.position;
            radiusDamage.damgeRadius = damageRadius;
            radiusDamage.time = time;
            radiusDamage.unitTarget = unitTarget;
            radiusDamage.team1 = team1;
            gameControll.lstAction.Add(radiusDamage);
        }
    }

    IEnumerator attackTarget(Unit unitNear, float delay)
    {
        // After the wind-up delay both units are checked again, so a swing at a target that died
        // meanwhile does nothing.
        yield return new WaitForSeconds(delay);

        if (unitNear != null && unitNear.health > 0 && health > 0)
        {
            if (sound_atk.Length > 0)
            {
                GGSoundManager.getInstance().playSFX(sound_atk);
            }
            if (rangeId != 0)
            {
                GameObject obj = gameControll.getObjPool(rangeId);
                obj.transform.localScale = Vector3.one;

                //Skill
                if (obj.name.StartsWith("Buff"))
                {
                    obj.transform.position = unitNear.transform.position;
                    addDamageBattle(0);
                }
                else
                {
                    obj.transform.position = shot.transform.position;
                    GGArrow arrow = obj.GetComponent<GGArrow>();
                    if (arrow == null)
                    {
                        arrow = obj.AddComponent<GGArrow>();
                    }

                    arrow.fly(unitNear.getHitPos(), false, height, followTarget);
                    addDamageBattle(arrow.time);
                }
            }
            else
            {
                // Melee area attacks wait waitAttack before landing, while single-target melee
                // lands at once.
                if (damageRadius == 0)
                {
                    addDamageBattle(0);
                }
                else
                {
                    addDamageBattle(waitAttack);
                }
            }

            if (deathAfterAtk)
            {
                die();
            }
        }
    }

    public void pingUnit(Soldier ping)
    {
        // Called by a soldier that has just targeted this one. If that attacker is closer than the
        // current target and a valid target type, the current target is dropped, and the next
        // Update picks the nearest enemy again.
        if (unitNear != null && !lockTarget)
        {
            float distanceTarget = Vector3.Distance(unitNear.transform.position, transform.position);
            float distancePing = Vector3.Distance(ping.transform.position, transform.position);

            if (unitNear != ping && gameControll.checkTarget(this.unitTarget, ping.unitType) && distanceTarget > distancePing)
            {
                unitNear = null;
            }
        }
    }

    private void LateUpdate()
    {
        // The base update runs first, then the tint for active effects is applied.
        base.LateUpdate();
        effectColor();
    }

    public override void setInvisible()
    {
        base.setInvisible();
        if (aniUnit != null)
            aniUnit.Alpha = 0.5f;
    }

    void Update()
    {
        if (freeze)
            return;

        // Idle units keep facing the nearest enemy.
        if (!run)
            focusTargetNear();

        // A non-zero timeShow plays "Show" once and holds the unit until that many seconds pass.
        // The clamp makes the counter equal timeShow, which ends this branch; with timeShow 0 the
        // branch never runs.
        if (timeShow != tmpTimeShow && health > 0 && run)
        {
            if (tmpTimeShow == 0f) {
                PlayAnimation("Show", 1f, true);
            }
            tmpTimeShow += Time.deltaTime;
            if (tmpTimeShow >= timeShow)
                tmpTimeShow = timeShow;
            return;

        }
        else if (health > 0 && run)
        {
            // After an attack this counts from waitAttack up to timeAni. With 0.3 and 0.8 the unit
            // stays blocked for about 0.5 s. If waitAttack is 0 there is no block.
            if (tmpDelayAttack > 0)
            {
                tmpDelayAttack += Time.deltaTime;

                if (tmpDelayAttack >= timeAni)
                {
                    tmpDelayAttack = 0;
                }
                else
                {
                    return;
                }
            }

            if (unitNear != null)
            {
                // Non-healers drop targets on their own team, and any unit drops a target the
                // controller says cannot be attacked.
                if (!isHealer&&team1 == unitNear.team1)
                {
                    unitNear = null;
                }

                if (unitNear != null && !gameControll.canAtk(unitNear))
                {
                    unitNear = null;
                }
            }

            if (unitNear == null || unitNear.health <= 0)
            {
                lockTarget = false;
                if (isHealer)
                {
                    unitNear = gameControll.getUnitNearestHealer(team1, data, null);
                    // A healer never picks itself.
                    if (unitNear == this)
                        unitNear = null;
                }
                else
                {
                    unitNear = gameControll.getUnitNearest(!team1, data, null);
                    //Ping!
                    if (team1 && unitNear != null)
                    {
                        // Only team1 units call pingTarget, passing the chosen enemy's position.
                        gameControll.pingTarget(unitNear.transform.position);
                    }
                }
            }

            if (unitNear != null && unitNear.health > 0)
            {
                // Notifying the target lets it switch to this unit if this unit is nearer.
                if (unitNear is Soldier)
                    ((Soldier)unitNear).pingUnit(this);

                if (lastNode == null)
                {
                    // check row if lastNode == null
                    lastNode = gameControll.getNodeFromPosition(this);
                    lastNode.worldPosition = transform.position;
                }

                tmpAttack += Time.deltaTime;

                bool inRange = Util.checkCollider(unitNear.transform.position + unitNear.offsetBody, unitNear.rangeBody, transform.position + offsetBody, rangeFocus);

                // Attacks start only when the unit is within range and standing exactly on its
                // reserved node, so it never swings mid-step.
                if (inRange && transform.position == lastNode.worldPosition)
                {
                    // Each attack reveals an invisible unit, faces the target, starts the
                    // post-attack delay and schedules the hit after waitAttack.
                    if (tmpAttack >= time)
                    {
                        tmpAttack = 0;
                        
                        if (invisible)
                        {
                            invisible = false;
                        }
                        PlayAnimation("Attack_1", speedAtk, false);

                        if (transform.position.x < unitNear.transform.position.x)
                        {
                            transform.localScale = new Vector3(-1, 1, 1);

                        }
                        else
                        {
                            transform.localScale = new Vector3(1, 1, 1);
                        }

                        // add delay attack
                        tmpDelayAttack = waitAttack;
                        StartCoroutine(attackTarget(unitNear, waitAttack));
                        lockNode.Clear();
                    }
                    else if (currentStatus.Equals("Run"))
                    {
                        lockNode.Clear();
                        PlayAnimation("Idle", speedMove, true);
                    }
                }
                else
                {
                    // Out of range, or still between nodes, the unit steps toward the target's
                    // body centre.
                    moveToPosGrid(unitNear.transform.position + unitNear.offsetBody);
                }
            }
            else
            {
                lockNode.Clear();
                // With no target the reserved node is freed, and defenders walk back to
                // posDefense. lastNode is then cleared so the next move reserves a fresh node.
                if (defensePos)
                {
                    gameControll.updateGrid(this, lastNode, true);
                    if (posDefense != transform.position)
                    {
                        moveToPos(posDefense);
                    }
                    else
                    {
                        PlayAnimation("Idle", speedMove, true);
                        gameControll.updateGrid(this, lastNode, true);
                    }
                }
                else
                {
                    PlayAnimation("Idle", speedMove, true);
                    gameControll.updateGrid(this, lastNode, true);
                }

                // remove last node
                lastNode = null;
            }
        }
    }

    private float step = 0f;
    public Node lastNode = null;
    private List<Node> lockNode = new List<Node>();

    public Node getNextNode(Vector3 pos)
    {
        // The look-ahead distance is twice a normal move and six times for size-2 units. Speed 1.5
        // at a 0.02 s frame gives 0.06, or 0.18 for size 2.
        float speedNew = 2;
        if (sizeUnit == 2)
            speedNew *= 3;
        float step = this.speed * Time.deltaTime * speedNew; // calculate distance to move
        Vector3 nextPos = Vector3.MoveTowards(transform.position, pos, step);
        // The node for the current position gets its worldPosition moved one look-ahead step
        // toward pos.
        Node node = gameControll.getNodeFromPosition(this);
        node.worldPosition = nextPos;
        // Check row if node is exits return node
        if (node.walkable || (node.gridX == lastNode.gridX && node.gridY == lastNode.gridY))
        {
            return node;
        }
        else
        {
            if (unitType == TypeUnit.Air)
            {
                return pathFinding.findNode(gameControll.gridMapFly, lastNode, gameControll.gridMapFly.NodeFromWorldPoint(pos), lockNode);
            }
            else if (sizeUnit == 1)
            {
                return pathFinding.findNode(gameControll.gridMap, lastNode, gameControll.gridMap.NodeFromWorldPoint(pos), lockNode);
            }
            else
            {
                return pathFinding.findNode(gameControll.gridMapGround2, lastNode, gameControll.gridMapGround2.NodeFromWorldPoint(pos), lockNode);
            }
        }
    }

    // move to Soldier node
    public void moveToPosGrid(Vector3 pos)
    {
        if (lastNode == null)
        {
            // check row if lastNode == null
            lastNode = gameControll.getNodeFromPosition(this);
            lastNode.worldPosition = transform.position;
        }

        // A new node is chosen only after the unit reaches its current node. lockNode keeps at
        // most the four nodes visited most recently.
        if (lastNode.worldPosition == transform.position)
        {
            if (lockNode.Count > 3)
            {
                lockNode.RemoveAt(0);
            }

            lockNode.Add(lastNode);
            // The node being left is released before the next one is reserved.
            gameControll.updateGrid(this, lastNode, true);

            lastNode = getNextNode(pos);
            gameControll.updateGrid(this, lastNode, false);
        }
        moveToPos(lastNode.worldPosition);
    }

    // move to node
    public void moveToPos(Vector3 pos)
    {
        if (pos != transform.position)
        {
            float step = this.speed * Time.deltaTime; // calculate distance to move
            // MoveTowards never overshoots, so the unit stops exactly on pos. Facing is left
            // unchanged when x is already equal.
            transform.position = Vector3.MoveTowards(transform.position, pos, step);

            if (transform.position.x < pos.x)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else if (transform.position.x > pos.x)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            // Unless the target is locked, moving clears the target, so each moving frame picks
            // the nearest one again.
            if (!lockTarget)
                unitNear = null;
            PlayAnimation("Run", speedMove);
        }
        else
        {
            PlayAnimation("Idle", speedMove);
        }
    }
}
