/*
 * Gun kinds; only Common is defined, with value zero.
 */
using UnityEngine;

namespace jalvoLia
{
    public enum GunType
    {
        Common
    }
}
