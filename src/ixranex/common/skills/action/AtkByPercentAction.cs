/*
 * Action record for a percentage-based attack: stat index, percent type, a float? base array,
 * Duration and sDuration, damage type, radius, an aura flag and bloodSteal, set in the constructor
 * and exposed through virtual accessors.
 */
using System;

namespace ixranex.common.skills.action
{
    public class AtkByPercentAction : DefaultAction
    {
        private float?[] @base;
        private int index;
        private int typePercent;
        private int duration;
        private int sDuration;
        private int typeDamage;
        private float radius;
        private bool aura;
        private float bloodSteal;

        /// <summary>
        /// Keeps the caller's base array by reference, so later edits to that array show here; its
        /// entries are float? and may be null.
        /// </summary>
        public AtkByPercentAction(int actionId, int index, int typePercent, float?[] @base, int duration, int sDuration, int typeDamage, float radius, bool aura, float bloodSteal) : base(actionId)
        {
            this.index = index;
            this.typePercent = typePercent;
            this.@base = @base;
            this.duration = duration;
            this.sDuration = sDuration;
            this.typeDamage = typeDamage;
            this.radius = radius;
            this.aura = aura;
            this.bloodSteal = bloodSteal;
        }

        /// <summary>
        /// The getter returns the same array, not a copy; code reading its entries has to handle
        /// null.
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


        public virtual int Duration
        {
            get
            {
                return duration;
            }
            set
            {
                this.duration = value;
            }
        }
        /// <summary>
        /// sDuration uses get and set methods instead of a property and is separate from Duration.
        /// </summary>
        public virtual int getsDuration()
        {
            return sDuration;
        }

        public virtual void setsDuration(int sDuration)
        {
            this.sDuration = sDuration;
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


        /// <summary>
        /// Aura is a bool here, while PullAction, PushAction and StunAction keep an int aura;
        /// DefaultAction.AURA is 1.
        /// </summary>
        public virtual bool Aura
        {
            get
            {
                return aura;
            }
            set
            {
                this.aura = value;
            }
        }


        /// <summary>
        /// DefaultAction names the values 1 and 2 as TYPE_PERCENT_ME and TYPE_PERCENT_TARGET; the
        /// setter accepts any int.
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


        /// <summary>
        /// Stored as given, with no range check.
        /// </summary>
        public virtual float BloodSteal
        {
            get
            {
                return bloodSteal;
            }
            set
            {
                this.bloodSteal = value;
            }
        }
    }
}
