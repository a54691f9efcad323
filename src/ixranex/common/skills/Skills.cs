/*
 * Serializable definition of one skill: id, name, range, targeting, timing, effects, point
 * requirements, activation rule and description. Only id, name, effects, activation rule and
 * description can be read back. Range, target, time and point requirements are write-only and kept
 * in internal fields.
 */
using ixranex.common.units;
using System;
using System.Collections.Generic;

namespace ixranex.common.skills
{
    [Serializable()]
    public class Skills
    {
        public const int COUNTDOWN_TIME = 1;
        public const int COUNTDOWN_STACK = 2;
        public const int COUNTDOWN_HP = 3;

        public const int COUNTDOWN_TYPE = 0;
        public const int COUNTDOWN_VALUE = 1;

        internal int id;
        internal string name;
        internal int animationIndex = 0;
        internal int addPrefab = 0;
        internal float range;
        internal SkillTarget target;
        internal TimeAnimation time;
        /// <summary>
        /// Starts as an empty list, so getaEffect is non-null unless setaEffect is given null.
        /// </summary>
        internal List<SkillEffect> aEffect = new List<SkillEffect>();
        internal List<PointRequire> pointRequire;
        internal ActiveRequire activeRequire;
        internal string skillDescription;

        public Skills()
        {
        }

        /// <summary>
        /// Returns the live list, so a caller that adds effects changes this skill.
        /// </summary>
        public virtual List<SkillEffect> getaEffect()
        {
            return aEffect;
        }

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                this.id = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }


        /// <summary>
        /// Keeps the given list itself, so later changes to it show here.
        /// </summary>
        public virtual void setaEffect(List<SkillEffect> aEffect)
        {
            this.aEffect = aEffect;
        }

        public virtual float Range { set { range = value; } }

        /// <summary>
        /// HeroUnit.init files skills by this rule's Type and RealType and orders interval skills
        /// by its Point values.
        /// </summary>
        public virtual ActiveRequire ActiveRequire
        {
            get
            {
                return this.activeRequire;
            }
            set
            {
                this.activeRequire = value;
            }
        }

        public virtual int AnimationIndex
        {
            set
            {
                this.animationIndex = value;
            }
        }

        public virtual int AddPrefab
        {
            set
            {
                this.addPrefab = value;
            }
        }

        public virtual SkillTarget Target { set { target = value; } }

        public virtual TimeAnimation Time { set { time = value; } }

        public virtual List<PointRequire> PointRequire { set { pointRequire = value; } }

        public virtual string SkillDescription
        {
            get
            {
                return skillDescription;
            }

            set
            {
                this.skillDescription = value;
            }
        }
    }
}
