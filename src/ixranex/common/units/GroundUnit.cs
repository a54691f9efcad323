/*
 * Ground unit battle behaviour on top of HeroUnit: choosing targets, casting skills, and applying
 * and expiring buffs and special effects. A cast goes doSkill, then startSkillAction, which queues
 * a SkillOutput on aSkillOutput; checkHeroOutputSkill later hands each due output to the
 * simulation's list. beBuff and beSpecialEffect add timed entries to aEffect, and
 * checkBattleEffect removes expired ones, reverses point changes and refreshes the stun, silent
 * and blockEffect flags. Visible changes are recorded as actions on heroAction.
 */
using System;
using System.Collections.Generic;

using ixranex.common;
using ixranex.common.skills;
using ixranex.dependence;
using ixranex.common.objects;
using ixranex.common.battleeffect;

/// <summary>
/// Ground unit.
/// </summary>
namespace ixranex.common.units
{
	
	public class GroundUnit:HeroUnit
	{
		public GroundUnit():base()
		{
		}
		
		public override bool move(int blockTime)
		{
			if (base.move(blockTime))
			{
			}
			return false;
			
		}
		
		/// <summary>
		/// Scans path segments from the last point backward and returns the far end of the first
		/// segment for which BattleMath.inXArea holds with pos; if none does, path[0] comes back,
		/// so path must not be empty. Example: with three points, if the segment path[2] to path[1]
		/// passes, path[2] is returned.
		/// </summary>
		protected internal override Position findTargetPos()
		{
			for (int i = path.Count - 1; i > 0; i--)
			{
				if (BattleMath.inXArea(path[i], path[i-1], pos))
				{
					return path[i];
				}
			}
			return path[0];
		}
		
		/// <summary>
		/// Distance here is centre to centre with a strict limit, unlike the range helpers below
		/// that subtract the target's body size; null means no living enemy is close enough.
		/// </summary>
		protected internal virtual HeroUnit findTargetUnit()
		{
			
			List<HeroUnit> aTargetHero = oppTeam.getaUnit();
			HeroUnit targetHero = null;
			for (int i = 0; i < aTargetHero.Count; i++)
			{
				// Takes the first living enemy within followRange in list order, not the nearest.
				if (aTargetHero[i].alive() && BattleMath.distance(aTargetHero[i].pos, pos) < followRange)
				{
					targetHero = aTargetHero[i];
					break;
				}
			}
			return targetHero;
		}
		
		public override void doSkill(int activeType, int blockTime, float[] @params)
		{
			// Skills triggered by being attacked skip this gate and can fire even while stunned,
			// silenced or dead.
			if (activeType != ActiveRequire.RL_ATTACK_TIMEINTERVAL_BEATTACK)
			{
				if (this.stun || silent || !alive())
				{
					// cc stun, hoac khong song
					return;
				}
			}
			
			List<HeroSkillBattle> aSkill = mSkills[activeType];
			// Every skill of this trigger type that passes canSkill starts in the same call, so
			// several can begin in one block.
			foreach(HeroSkillBattle skill in aSkill)
			{
				// kiem tra neu co the skill // mana du, khoang cach du,...
				if (skill.canSkill(this, blockTime, timeEndAnimation))
				{
					startSkillAction(skill, blockTime, @params);
				}
			}
		}
		
		// bat dau thuc hien skill - animation danh
		public virtual bool startSkillAction(HeroSkillBattle skill, int blockTime, float[] @params)
        {
			HeroUnit targetUnit = null;
			Position targetPos = null;
			targetUnit = atkUnit; // attack unit hien tai
			findTarget(skill.Target, skill.Range, myTeam, oppTeam, @params);
			// Without a current attack unit nothing is queued and false is returned; past this
			// check targetPos is always the target's position at its yOffset.
			if (targetUnit == null)
			{
				return false;
			}
			if (targetPos == null)
			{
				targetPos = targetUnit == null ? pos.cloneToY(yOffset) : targetUnit.pos.cloneToY(targetUnit.yOffset);
			}
			// The normal attack plays at a speed from the ATTACK_SPEED point; other skills play at
			// speed 1.
			if (skill.Skill.Id == normalSkill.Skill.Id)
			{
				normalSkill.Speed = getAnimationSpeed(PointIndex.ATTACK_SPEED);	// toc do tan cong thuong
				heroAction.addAction(new SkillAction(skill.AnimationIndex, normalSkill.Speed, targetPos.clone()));
			}
			else
			{
				heroAction.addAction(new SkillAction(skill.AnimationIndex, 1, targetPos.clone()));
			}
			
			SkillOutput output = new SkillOutput(skill, this, targetUnit, targetPos, blockTime, @params);
			
			// Relies on the SkillAction added just above being the last action, so nothing may be
			// added to heroAction between these steps.
			SkillAction curSkillAction = (SkillAction) heroAction.aAction[heroAction.aAction.Count - 1];
			curSkillAction.blockEffect = output.NextBlockTime;
			// tru mana
			foreach(PointRequire pr in skill.PointRequire)
			{
				currentPoint[pr.Index] -= pr.Value;
				heroAction.addAction(new BuffPointAction(pr.Index, point[pr.Index], currentPoint[pr.Index], - (pr.Value) , 0, false));
			}
			
			aSkillOutput.Add(output);
			
			// Keeps the later end time: at block 100 with AddPrefab 15 and timeEndAnimation 110,
			// it becomes 115.
			timeEndAnimation = blockTime + output.Time.AddPrefab < timeEndAnimation ? timeEndAnimation : blockTime + output.Time.AddPrefab;
			
			skill.setLastSkillInfor(blockTime, 1);
			return true;
		}
		
		// kiem tra cac skill dang cast xem den luc gay dmg la gay ra
		public override void checkHeroOutputSkill(int blockTime)
		{
			
			// The index advances only when an output stays, because Remove shifts the later
			// outputs down into slot i.
			int i = 0;
			while (i < aSkillOutput.Count)
			{
				SkillOutput output = aSkillOutput[i];
				if (output.NextBlockTime <= blockTime)
				{
					// initNextState runs first, so AddPrefab and the prefab delay are read from
					// the updated output.
					output.initNextState();
					if (output.AddPrefab > 0)
					{
						heroAction.addAction(new AddSkillPrefabAction(output.AddPrefab,
																output.ToHero != null ? output.ToHero.pos.clone() : output.TargetPos,
																output.NextBlockTime - blockTime));
					}
					
					simulate.aSkillOutput.Add(output);
					aSkillOutput.Remove(output);
					
					timeEndAnimation = blockTime + output.Time.EndAnimation < timeEndAnimation ? timeEndAnimation : blockTime + output.Time.EndAnimation;
				}
				else
				{
					++i;
				}
			}
		}
		
		// cancel het cac hieu ung xau
		internal virtual void cancelBadEffect(int blockTime)
		{
			// Removes damage effects, negative point buffs and every special effect, keeping
			// positive buffs and other kinds. A removed debuff is undone by beBuff with the
			// opposite value and add false, so it is not tracked again; stun, silent and
			// blockEffect stay set until checkBattleEffect finds no matching effect.
			int i = 0;
			while (i < aEffect.Count)
			{
				AEffect ae = aEffect[i];
				switch (ae.EffectId)
				{
				case AEffect.DAMAGE_TYPE:
					// damage
					aEffect.Remove(ae);
					break;
				case AEffect.POINT_TYPE:
					// buff - debuff point
					BuffEffect be = (BuffEffect) ae;
					if (be.getPoint() < 0)
					{
						// neu la mot debuff thi xoa luon
						aEffect.Remove(ae);
						beBuff(be.PointIndex, - be.getPoint(), 0, false, be.HitPrefab);
					}
					else
					{
						++i;
					}
					break;
				case AEffect.SPECIAL_TYPE:
					aEffect.Remove(ae);
					// các hiệu ứng đặc biệt
					SpecialEffect spe = (SpecialEffect) ae;
					heroAction.addAction(new BeSpecialEffect(spe.type, spe.HitPrefab, false));
					break;
				default:
					++i;
					break;
				}
				
			}
		}
	
		// huy cac skill dang thuc hien
		internal virtual void cancelSkill(int blockTime)
		{
			// huy het cac skill dang thuc hien
			timeEndAnimation = blockTime;
			
			// Only outputs still at the add-prefab step with a non-negative animation index are
			// dropped; later-step outputs keep running.
			int i = 0;
			while (i < aSkillOutput.Count)
			{
				SkillOutput output = aSkillOutput[i];
				if (output.StepId == SkillOutput.STEP_ADD_PREFAB && output.AnimationIndex >= 0)
				{
					aSkillOutput.Remove(output);
				}
				else
				{
					++i;
				}
			}
		}
		
		
		// kiem tra cac skill hieu ung xem da het thoi gian thi remove
		public override void checkBattleEffect(bool forceRemove, int blockTime)
		{
			// With forceRemove every effect goes; otherwise an effect ends once blockTime reaches
			// its EndBlock. Point effects are reversed through beBuff, which changes points only
			// while the unit is alive.
			int i = 0;
			// kiem tra co hieu ung stun, khong cho don danh hay ko?
			bool silent = false;
			// These locals shadow the fields and record which special effects remain; below they
			// can only clear a field flag, never set one, since setting happens in
			// beSpecialEffect.
			bool stun = false;
			bool blockEffect = false;
			while (i < aEffect.Count)
			{
				AEffect ae = aEffect[i];
				if (forceRemove || blockTime >= ae.EndBlock)
				{
					// loai bo buff/debuff
					aEffect.Remove(ae);
					
					switch (ae.EffectId)
					{
					case AEffect.DAMAGE_TYPE:
						// damage
						break;
					case AEffect.POINT_TYPE:
						// buff - debuff point
						BuffEffect be = (BuffEffect) ae;
						beBuff(be.PointIndex, - be.getPoint(), 0, false, be.HitPrefab);
						break;
					case AEffect.SPECIAL_TYPE:
						// các hiệu ứng đặc biệt
						SpecialEffect spe = (SpecialEffect) ae;
						heroAction.addAction(new BeSpecialEffect(spe.type, spe.HitPrefab, false));
						break;
					}
				}
				else
				{
					++i;
					if (ae.EffectId == AEffect.SPECIAL_TYPE)
					{
						// neu la hieu ung silent - stun
						SpecialEffect spe = (SpecialEffect) ae;
						if (spe.type == SkillEffect.SPECIAL_STUN)
						{
							stun = true;
						}
						else if (spe.type == SkillEffect.SPECIAL_SILENT)
						{
							silent = true;
						}
						else if (spe.type == SkillEffect.SPECIAL_BLOCK_EFFECT)
						{
							blockEffect = true;
						}
					}
				}
			}
			
			if ( this.stun && !stun)
			{
				this.stun = false;
			}
			
			if (this.silent && !silent)
			{
				this.silent = false;
			}
			
			if (this.blockEffect && !blockEffect)
			{
				this.blockEffect = false;
			}
		}
		
		public virtual void goToTheHell(int blockTime)
		{
			aSkillOutput.Clear();
			timeEndAnimation = blockTime;
			checkBattleEffect(true, blockTime);
		}

		public override void beSpecialEffect(SkillOutput skillOutput, SkillEffect effect, int blockTime, float[] @params)
		{
			// A living unit reacts to stun, silent, block-effect and remove-effect codes; a dead
			// one reacts only to revive.
			if (alive())
			{
				int lvl = skillOutput.Level;
				switch (effect.Type)
				{
				case SkillEffect.SPECIAL_STUN :
				case SkillEffect.SPECIAL_SILENT :
					// stun - silent
					if (!blockEffect && simulate.nextRandom() <= effect.Point[lvl])
					{
						if (effect.Type == SkillEffect.SPECIAL_STUN)
						{
							stun = true;
						}
						if (effect.Type == SkillEffect.SPECIAL_SILENT)
						{
							silent = true;
						}
						cancelSkill(blockTime);
						heroAction.addAction(new BeSpecialEffect(effect.Type, effect.HitPrefab, true));
						aEffect.Add(new SpecialEffect(effect.Type, effect.HitPrefab, blockTime + effect.Duration[lvl]));
					}
					break;
				case SkillEffect.SPECIAL_BLOCK_EFFECT:
					// ko dc su dung cac skill hieu ung - cac tuc phieu
					blockEffect = true;
					heroAction.addAction(new BeSpecialEffect(effect.Type, effect.HitPrefab, true));
					aEffect.Add(new SpecialEffect(effect.Type, effect.HitPrefab, blockTime + effect.Duration[lvl]));
					break;
				case SkillEffect.SPECIAL_REMOVE_EFFECT:
					// xoa het cac hieu ung bad
					cancelBadEffect(blockTime);
					break;
				}
			}
			else
			{
				if (effect.Type == SkillEffect.SPECIAL_REVIVE)
				{
					// hoi sinh
					aSkillOutput.Clear();
					aEffect.Clear();
					
					for (int i = 0; i < currentPoint.Length; i++)
					{
						currentPoint[i] = point[i];
					}
					
					// HP is restored to a percentage of max, e.g. 1000 max and 40 gives 400, at the
					// skill output's level like the effects above.
					currentPoint[PointIndex.HP] = point[PointIndex.HP] * effect.Point[skillOutput.Level] / 100;
					
					id = simulate.ranUtil.nextHeroId();
					status = HERO_STATUS_ALIVE;
				}
			}
		}
		
		public override void beBuff(int pointIndex, float value, int endBlock, bool add, int hitPrefab)
		{
			// check blockEffect
			if (alive())
			{
				// With blockEffect only new tracked debuffs are refused; positive buffs and
				// reversals with add false still go through.
				if (blockEffect && add && value < 0)
				{
					return;
				}
				
				currentPoint[pointIndex] += value;
				// A tracked +20 with endBlock 300 is answered at block 300 by checkBattleEffect
				// calling beBuff with -20, leaving the point where it started.
				if (add) aEffect.Add(new BuffEffect(pointIndex, value, hitPrefab, endBlock));
				heroAction.addAction(new BuffPointAction(pointIndex, point[pointIndex], currentPoint[pointIndex], value, hitPrefab, add));

			}
		}
		
		internal virtual HeroUnit findTarget(SkillTarget target, float range, TeamBattle myTeam, TeamBattle opponent, float[] @params)
		{
			// Ally targets search the unit's own team, all other types the opponent; self needs no
			// range check, and the mana, other-1 and any unknown priorities give null.
			TeamBattle team = target.Type == SkillTarget.TARGET_ALLY ? myTeam : opponent;
			switch (target.TargetPrior)
			{
			case SkillTarget.PRIOR_SELF_HERO:
				return this;
			case SkillTarget.PRIOR_NEAREST_HERO:
				return findNearestHero(range, team.getaUnit());
			case SkillTarget.PRIOR_FAREST_HERO:
				return findFarestHero(range, team.getaUnit());
			case SkillTarget.PRIOR_MAX_ATTACK_RANGE_HERO:
				return findMaxAtkRangeHero(range, team.getaUnit());
			case SkillTarget.PRIOR_MAX_CURRENT_HP_HERO:
				return findMaxHPHero(range, team.getaUnit());
			case SkillTarget.PRIOR_MIN_CURRENT_HP_HERO:
				return findMinHPHero(range, team.getaUnit());
			case SkillTarget.PRIOR_MIN_CURRENT_MANA_HERO:
				break;
			case SkillTarget.PRIOR_OTHER_1:
				break;
			}
			return null;
		}
		
		/// <summary>
		/// Among living units other than this one, with distance centre to centre minus the
		/// target's body size and range inclusive, picks the longest normal-skill range; strict
		/// comparison keeps the first in list order on ties.
		/// </summary>
		internal virtual HeroUnit findMaxAtkRangeHero(float range, List<HeroUnit> aTargetHero)
        {
            float maxRange = -1;
            HeroUnit targetHero = null;
            foreach (HeroUnit h in aTargetHero)
			{
				if (h.alive())
				{
		            float distance = BattleMath.distance(pos, h.pos) - h.SizeBody;
                    if (id != h.Id && maxRange < h.normalSkill.Range && range >= distance)
                    {
                        maxRange = h.normalSkill.Range;
                        targetHero = h;
                    }
				}
            }
            return targetHero;
        }
		
		/// <summary>
		/// Same filter, keeping the highest current HP.
		/// </summary>
		internal virtual HeroUnit findMaxHPHero(float range, List<HeroUnit> aTargetHero)
        {
            float maxHP = -1;
            HeroUnit targetHero = null;
            foreach (HeroUnit h in aTargetHero)
			{
				if (h.alive())
				{
		            float distance = BattleMath.distance(pos, h.pos) - h.SizeBody;
                                                        //currentHP
		            if (id != h.Id && maxHP < h.getCurrentPoint(PointIndex.HP) && range >= distance)
		            {
		                maxHP = h.getCurrentPoint(PointIndex.HP);
		                targetHero = h;
		            }
				}
            }
            return targetHero;
        }
		
		/// <summary>
		/// Same filter, keeping the lowest current HP.
		/// </summary>
		internal virtual HeroUnit findMinHPHero(float range, List<HeroUnit> aTargetHero)
        {
            float minHP = float.MaxValue;// maxvalue
            HeroUnit targetHero = null;
            foreach (HeroUnit h in aTargetHero)
			{
				if (h.alive())
				{
		             float distance = BattleMath.distance(pos, h.pos) - h.SizeBody;
		            if (id != h.Id && minHP > h.getCurrentPoint(PointIndex.HP) && range >= distance)
		            {
		                minHP = h.getCurrentPoint(PointIndex.HP);
		                targetHero = h;
		            }
				}
            }
            return targetHero;
        }
		
		internal virtual HeroUnit findFarestHero(float range, List<HeroUnit> aTargetHero)
        {
            float far = -1;
            HeroUnit targetHero = null;
            foreach (HeroUnit h in aTargetHero)
			{
				if (h.alive())
				{
		             float distance = BattleMath.distance(pos, h.pos) - h.SizeBody;
		            if (id != h.Id && far < distance && range >= distance)
		            {
		                far = distance;
		                targetHero = h;
		            }
				}
            }
            return targetHero;
        }
		
		/// <summary>
		/// Same filter, keeping the smallest adjusted distance; a bigger body makes a unit count as
		/// nearer.
		/// </summary>
		internal virtual HeroUnit findNearestHero(float range, List<HeroUnit> aTargetHero)
		{
			float min = float.MaxValue;
			HeroUnit targetHero = null;
			
			foreach (HeroUnit h in aTargetHero)
			{
				if (h.alive())
				{
					float distance = BattleMath.distance(pos, h.pos) - h.SizeBody;
					if (id != h.Id && min > distance && range >= distance)
					{
						min = distance;
						targetHero = h;

					}
				}
			}
			return targetHero;
		}
		
		/// <summary>
		/// Returns every unit passing the same filter, in list order, or an empty list.
		/// </summary>
		internal virtual List<HeroUnit> inRangeSkill(float range, List<HeroUnit> aTargetHero)
		{
			List<HeroUnit> inRange = new List<HeroUnit>();
			
			// duyet tat ca nhan vat bi mat tren map xem?
			foreach (HeroUnit h in aTargetHero)
			{
				if (h.alive())
				{
					float distance = BattleMath.distance(pos, h.pos) - h.SizeBody;
					if (id != h.Id && range >= distance)
					{
						inRange.Add(h);
					}
				}
			}
			
			return inRange;
		}
		
		/// <summary>
		/// Only y is checked against the screen. The spacing limit is sizeBody + h.sizeBody - 4/3
		/// sizeBody, i.e. h.sizeBody - sizeBody/3: with both bodies 0.6, a living unit of either
		/// team closer than 0.4 rejects the spot.
		/// </summary>
		public virtual bool checkOKPos(float posX, float posY, TeamBattle myTeam, TeamBattle oppTeam)
        {
			if (posY < BattleConfig.ScreenMinY || posY > BattleConfig.ScreenMaxY)
				return false;
			
            float nguong = -sizeBody - sizeBody / 3;

			foreach (HeroUnit h in myTeam.getaUnit())
			{
				if (h.alive() && h.Id != id && BattleMath.distance(h.pos.x, h.pos.y, posX, posY) < sizeBody + h.sizeBody + nguong)
				{
					return false;
				}
			}

			foreach (HeroUnit h in oppTeam.getaUnit())
			{
				if (h.alive() && h.Id != id && BattleMath.distance(h.pos.x, h.pos.y, posX, posY) < sizeBody + h.sizeBody + nguong)
				{
					return false;
				}
			}
			return true;
        }
		
		public override bool alive()
		{
			return status == HERO_STATUS_ALIVE;
		}
		
		public override HeroUnit newInstance()
		{
			return new GroundUnit();
		}
	}
}
