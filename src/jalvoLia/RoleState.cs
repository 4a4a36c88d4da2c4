/*
 * Role states Init, Gaming, Pause, Die and Idel, numbered zero to four.
 */
using UnityEngine;

namespace jalvoLia
{
    public enum RoleState
    {
        Init,
        Gaming,
        Pause,
        Die,
        Idel
    }
}
