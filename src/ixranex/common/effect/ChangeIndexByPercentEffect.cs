/*
 * Effect record that adds an int index and a float base value to DefaultEffect's name, skill,
 * type, start and duration.
 */
using System;

namespace ixranex.common.effect
{
    public class ChangeIndexByPercentEffect : DefaultEffect
    {
        private int index;
        private float @base;

        /// <summary>
        /// Passes an int duration into DefaultEffect's int? parameter, so the .Value unwrap there
        /// always succeeds from this path.
        /// </summary>
        public ChangeIndexByPercentEffect(string effectName, int skillId, int typeEffect, long start, int duration, int index, float @base) : base(effectName, skillId, typeEffect, start, duration)
        {
            this.index = index;
            this.@base = @base;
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


        public virtual float Base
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
    }
}
