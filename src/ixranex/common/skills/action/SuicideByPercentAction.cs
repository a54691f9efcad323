/*
 * Action record for a percentage suicide attack: a stat index, percent type, float? base values,
 * damage type and radius.
 */
using System;

namespace ixranex.common.skills.action
{
    public class SuicideByPercentAction : DefaultAction
    {
        private int index;
        private int typePercent;
        private float?[] @base;
        private int typeDamage;
        private float radius;

        /// <summary>
        /// The parameters take index before typePercent, though the body assigns typePercent first;
        /// the order of assignment has no effect. The base array is kept by reference.
        /// </summary>
        public SuicideByPercentAction(int actionId, int index, int typePercent, float?[] @base, int typeDamage, float radius) : base(actionId)
        {
            this.typePercent = typePercent;
            this.index = index;
            this.@base = @base;
            this.typeDamage = typeDamage;
            this.radius = radius;
        }

        /// <summary>
        /// DefaultAction names 1 as TYPE_PERCENT_ME and 2 as TYPE_PERCENT_TARGET; any int is
        /// accepted.
        /// </summary>
        public virtual int TypePercent
        {
            get
            {
                return typePercent;
            }
            set
            {
                this.typePercent = value;
            }
        }


        public virtual int Index
        {
            get
            {
                return index;
            }
            set
            {
                this.index = value;
            }
        }


        /// <summary>
        /// Entries may be null, and the returned array is the stored one.
        /// </summary>
        public virtual float?[] Base
        {
            get
            {
                return @base;
            }
            set
            {
                this.@base = value;
            }
        }


        public virtual int TypeDamage
        {
            get
            {
                return typeDamage;
            }
            set
            {
                this.typeDamage = value;
            }
        }


        public virtual float Radius
        {
            get
            {
                return radius;
            }
            set
            {
                this.radius = value;
            }
        }
    }
}
