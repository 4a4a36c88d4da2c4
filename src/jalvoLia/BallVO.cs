/*
 * Value record describing one ball in play, with a Unity Vector3 start position. The arrays
 * Scales, Force, GravityScale, HitEffect, ShowValues and Shake sit beside scalar settings, and
 * CoinDatas holds a jagged array of coin entries.
 */
using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// As a struct it is copied on assignment, but the array fields of each copy still point to the
    /// same arrays.
    /// </summary>
    public struct BallVO
    {
        public Vector3 InitPos;
        public float Radius;
        public int BallID;
        public int DivideCount;
        public int CurDivideCount;
        public int DivideValue;
        public float HitCount;
        public int Dir;
        public int ShowBound;
        public float SideForce;
        public float DivideUpForce;
        public float DivideSideForce;
        public float RatateSpeed;
        public float FallX;
        public float ShowSpeed;
        public float[] Scales;
        public float[] Force;
        public float[] GravityScale;
        public float[] HitEffect;
        public int[] ShowValues;
        public float[] Shake;
        public CoinVO[][] CoinDatas;
        public float Atk;
        public ParachuteBoxVO ParachuteBox;
    }
}
