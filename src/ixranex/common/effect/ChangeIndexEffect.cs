/*
 * Effect record that adds an int index and a float point value to DefaultEffect's name, skill,
 * type, start and duration.
 */
using System;

namespace ixranex.common.effect
{
    public class ChangeIndexEffect : DefaultEffect
    {
        private int index;
        private float point;

        /// <summary>
        /// The int duration converts to a non-null int?, so the base constructor's unwrap cannot
        /// fail from here.
        /// </summary>
        public ChangeIndexEffect(string effectName, int skillId, int typeEffect, long start, int duration, int index, float point) : base(effectName, skillId, typeEffect, start, duration)
        {
            this.index = index;
            this.point = point;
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


        public virtual float Point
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
    }
}
