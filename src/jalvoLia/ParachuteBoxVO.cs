/*
 * Float parachute box animation settings, with an EndTime field that ParachuteBoxStruct does not
 * have.
 */
using UnityEngine;

namespace jalvoLia
{
    public struct ParachuteBoxVO
    {
        public float BoxAngle;
        public float BoxSpeed;

        public float ParachuteAngle;
        public float ParachuteSpeed;

        public float FlashTime;
        public float EndTime;
    }
}
