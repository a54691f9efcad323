/*
 * Integer codes for hero status effects, with two static lists that sort them into beneficial and
 * harmful groups.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ixranex.common
{
    public class HeroEffect
    {

        /// <summary>
        /// NONE is in neither list.
        /// </summary>
        internal const int NONE = 0;
        internal const int STUN = 1;
        internal const int SILENT = 2;
        internal const int POISON = 3;
        internal const int ARMOR_INCREASE = 4;
        internal const int ARMOR_DECREASE = 5;
        internal const int ATK_INCREASE = 6;
        internal const int ATK_DECREASE = 7;
        internal const int MOVE_SPEED_INCREASE = 8;
        internal const int MOVE_SPEED_DECREASE = 9;
        internal const int ATK_SPEED_INCREASE = 10;
        internal const int ATK_SPEED_DECREASE = 11;
        /// <summary>
        /// The lists hold int? but only non-null codes are added; the static constructor fills them
        /// once, before the class is first used.
        /// </summary>
        internal static IList<int?> GOOD_EFFECT = new List<int?>();
        internal static IList<int?> BAD_EFFECT = new List<int?>();
        static HeroEffect()
        {
            GOOD_EFFECT.Add(ARMOR_INCREASE);
            GOOD_EFFECT.Add(ATK_INCREASE);
            GOOD_EFFECT.Add(MOVE_SPEED_INCREASE);
            GOOD_EFFECT.Add(ATK_SPEED_INCREASE);

            // The harmful group is every code except NONE that is not in GOOD_EFFECT, seven in
            // all.
            BAD_EFFECT.Add(STUN);
            BAD_EFFECT.Add(SILENT);
            BAD_EFFECT.Add(POISON);
            BAD_EFFECT.Add(ARMOR_DECREASE);
            BAD_EFFECT.Add(ATK_DECREASE);
            BAD_EFFECT.Add(MOVE_SPEED_DECREASE);
            BAD_EFFECT.Add(ATK_SPEED_DECREASE);
        }
    }
}
