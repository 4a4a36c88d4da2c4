/*
 * Like CoinStruct but with no ID, an added Count, and float speeds.
 */
using UnityEngine;

namespace jalvoLia
{
    public struct CoinVO
    {
        public int Cost;
        public int Count;
        public float RotateSpeed;
        public float DisappearSpeed;
        public int ItemType;
        public int Probability;
    }
}
