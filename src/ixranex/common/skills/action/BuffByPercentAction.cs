/*
 * Action record for a percentage buff: a stat index, percent type, float? base values, Duration,
 * sDuration, radius and a bool aura flag.
 */
using System;

namespace ixranex.common.skills.action
{
    public class BuffByPercentAction : DefaultAction
    {
        private int index;
        private int typePercent;
        private float?[] @base;
        private int duration;
        private int sDuration;
        private float radius;
        private bool aura;

        /// <summary>
        /// typePercent is the second argument and base the third; the base array is stored by
        /// reference, not copied.
        /// </summary>
        public BuffByPercentAction(int actionId, int index, int typePercent, float?[] @base, int duration, int sDuration, float radius, bool aura) : base(actionId)
        {
            this.index = index;
            this.typePercent = typePercent;
            this.@base = @base;
            this.duration = duration;
            this.sDuration = sDuration;
            this.radius = radius;
            this.aura = aura;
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
        /// The same array the constructor or setter received; null entries are possible.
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
        /// A bool flag, unlike the int aura in the push, pull and stun actions.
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
        /// sDuration has method accessors instead of a property and is independent of Duration.
        /// </summary>
        public virtual int getsDuration()
        {
            return sDuration;
        }

        public virtual void setsDuration(int sDuration)
        {
            this.sDuration = sDuration;
        }

        /// <summary>
        /// DefaultAction names 1 as TYPE_PERCENT_ME and 2 as TYPE_PERCENT_TARGET; this setter takes
        /// any int.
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
    }
}
