/*
 * Effect record that adds a damage amount and a damage-type code to DefaultEffect.
 */
namespace ixranex.common.effect
{
    public class DamageEffect : DefaultEffect
    {
        /// <summary>
        /// A float, so fractional damage amounts are kept as given.
        /// </summary>
        private float damage;
        private int typeDamage;

        /// <summary>
        /// Forwards name, skill, type, start and duration to DefaultEffect; the int duration is
        /// never null there.
        /// </summary>
        public DamageEffect(string effectName, int skillId, int typeEffect, long start, int duration, float damage, int typeDamage) : base(effectName, skillId, typeEffect, start, duration)
        {
            this.typeDamage = typeDamage;
            this.damage = damage;
        }

        public virtual float Damage
        {
            get
            {
                return damage;
            }
            set
            {
                this.damage = value;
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
    }
}
