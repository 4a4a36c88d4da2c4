/*
 * Float shooter settings: fire speed, its FireSpeedMax, fire power and a ShooterType.
 */
using UnityEngine;

namespace jalvoLia
{
    public struct ShooterVO
    {
        public float FireSpeed;// 武器攻击间隔 越高越快
        public float FirePower;// 攻击力         
        public float FireSpeedMax;
        public ShooterType Type;
    }
}
