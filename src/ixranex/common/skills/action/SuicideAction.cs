/*
 * Action record for a suicide attack: point values, damage type and radius, with no duration
 * fields.
 */
using UnityEngine;

namespace ixranex.common.skills.action
{
    public class SuicideAction : DefaultAction
    {
        /// <summary>
        /// A float[], so its entries are never null, unlike the float?[] of SuicideByPercentAction.
        /// </summary>
        private float[] point;
        private int typeDamage;
        private float radius;

        /// <summary>
        /// Keeps the caller's point array itself, so later edits to it show through Point.
        /// </summary>
        public SuicideAction(int actionId, float[] point, int typeDamage, float radius) : base(actionId)
        {
            this.point = point;
            this.typeDamage = typeDamage;
            this.radius = radius;
        }

        public virtual float[] Point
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
