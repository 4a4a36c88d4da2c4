/*
 * Shooter kinds Constant, Change, Shot, Super and Line, numbered zero to four.
 */
using UnityEngine;

namespace jalvoLia
{
    public enum ShooterType
    {
        Constant,
        Change,
        Shot,
        Super,
        Line
    }
}
