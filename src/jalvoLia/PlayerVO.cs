/*
 * Player value record: a Name plus the shooter settings in a ShooterVO.
 */
using UnityEngine;

namespace jalvoLia
{
    public struct PlayerVO
    {
        public string Name;

        public ShooterVO shooter;
    }
}
