/*
 * Action record for a flat reduction: a stat index, float? point values, Duration, sDuration,
 * radius and a bool aura flag.
 */
using System;

namespace ixranex.common.skills.action
{
    public class ReduceAction : DefaultAction
    {
        private int index;
        private float?[] point;
        private int duration;
        private int sDuration;
        private float radius;
        private bool aura;

        /// <summary>
        /// Same argument layout as BuffAction; the point array is kept by reference, not copied.
        /// </summary>
        public ReduceAction(int actionId, int index, float?[] point, int duration, int sDuration, float radius, bool aura) : base(actionId)
        {
            this.index = index;
            this.point = point;
            this.duration = duration;
            this.sDuration = sDuration;
            this.radius = radius;
            this.aura = aura;
        }

        /// <summary>
        /// Index is an int code with no range check in this class.
        /// </summary>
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
        /// Returns the stored array itself, whose float? entries may be null.
        /// </summary>
        public virtual float?[] Point
        {
            get
            {
                return point;
            }
            set
            {
                this.point = value;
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
        /// A bool here, unlike the int aura of PullAction, PushAction and StunAction.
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
        /// sDuration is separate from Duration and has method accessors only.
        /// </summary>
        public virtual int getsDuration()
        {
            return sDuration;
        }

        public virtual void setsDuration(int sDuration)
        {
            this.sDuration = sDuration;
        }
    }
}
