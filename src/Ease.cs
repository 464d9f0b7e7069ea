/*
 * Names the easing curves that choose how a tween interpolates between its start and end values.
 */
using UnityEngine;

public enum Ease
{
    /// <summary>
    /// `Linear` is zero; after it, each curve family takes four consecutive values in the order In,
    /// Out, InOut, OutIn, so for v of at least 1 the family is (v-1)/4 and the variant is (v-1)%4.
    /// For example, `EaseOutInBounce` is 40: (40-1)/4 = 9 gives the tenth family, Bounce, and
    /// (40-1)%4 = 3 gives OutIn.
    /// </summary>
    Linear = 0,
    EaseInQuad = 1,
    EaseOutQuad = 2,
    EaseInOutQuad = 3,
    EaseOutInQuad = 4,
    EaseInCubic = 5,
    EaseOutCubic = 6,
    EaseInOutCubic = 7,
    EaseOutInCubic = 8,
    EaseInQuart = 9,
    EaseOutQuart = 10, // 0x0000000A
    EaseInOutQuart = 11, // 0x0000000B
    EaseOutInQuart = 12, // 0x0000000C
    EaseInQuint = 13, // 0x0000000D
    EaseOutQuint = 14, // 0x0000000E
    EaseInOutQuint = 15, // 0x0000000F
    EaseOutInQuint = 16, // 0x00000010
    EaseInSine = 17, // 0x00000011
    EaseOutSine = 18, // 0x00000012
    EaseInOutSine = 19, // 0x00000013
    EaseOutInSine = 20, // 0x00000014
    EaseInExpo = 21, // 0x00000015
    EaseOutExpo = 22, // 0x00000016
    EaseInOutExpo = 23, // 0x00000017
    EaseOutInExpo = 24, // 0x00000018
    EaseInCirc = 25, // 0x00000019
    EaseOutCirc = 26, // 0x0000001A
    EaseInOutCirc = 27, // 0x0000001B
    EaseOutInCirc = 28, // 0x0000001C
    EaseInElastic = 29, // 0x0000001D
    EaseOutElastic = 30, // 0x0000001E
    EaseInOutElastic = 31, // 0x0000001F
    EaseOutInElastic = 32, // 0x00000020
    EaseInBack = 33, // 0x00000021
    EaseOutBack = 34, // 0x00000022
    EaseInOutBack = 35, // 0x00000023
    EaseOutInBack = 36, // 0x00000024
    EaseInBounce = 37, // 0x00000025
    EaseOutBounce = 38, // 0x00000026
    EaseInOutBounce = 39, // 0x00000027
    EaseOutInBounce = 40, // 0x00000028
}
