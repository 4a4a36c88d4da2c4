/*
 * Resource path and name strings: UI view prefabs under GameUI, battle object names, music and
 * sound names, and effects under GameEffect. Only the view and effect entries include a folder
 * prefix; the battle object and audio entries are bare names.
 */
using UnityEngine;

namespace jalvoLia
{
    public static class ResPath
    {
        public const string BALLTE_VIEW = "GameUI/BattleView"; 
        public const string MAIN_VIEW = "GameUI/MainView";
        public const string RESULT_VIEW = "GameUI/ResultView";
        public const string BACKGROUND_VIEW = "GameUI/BackgroundView";
        public const string PROPERTY_VIEW = "GameUI/PropertyView";
        public const string GRADE_VIEW = "GameUI/GradeView";
        public const string ITEMTUTORIAL_VIEW = "GameUI/ItemTutorialView";

        public const string BATTLE_COIN = "Coin";
        public const string BULLECOIN = "BubbleCoin";
        public const string BULLETIP = "BubbleTip";
        public const string BULLESHEEL = "BulletShell";
        public const string SBULLETITEM = "SBULLETITEM";
        /// <summary>
        /// The stored names differ from the constant names here: BARRIER resolves to "Ball" and
        /// PARACHUTEBOX to "reward".
        /// </summary>
        public const string BARRIER = "Ball";
        public const string PARACHUTEBOX = "reward";
        public const string PLAYER = "Player";
        public const string WINGMAN = "Wingman";

        /// <summary>
        /// Audio entries: one background music name, followed by the sound effect names.
        /// </summary>
        public const string BGM_MIAN = "bgm_1";
        public const string SOUND_BTNCLICK = "btnClick";
        public const string SOUND_COIN = "coin";
        public const string SOUND_DIE = "die";
        public const string SOUND_LEVELGRADE = "levelGrade";
        public const string SOUND_WIN = "win";

        /// <summary>
        /// Particle and effect assets, all under the GameEffect folder.
        /// </summary>
        public const string BOMB_EFFECT = "GameEffect/Explosion3";
        public const string HIT_EFFECT = "GameEffect/effect_hit";
        public const string UPGRADE_EFFECT = "GameEffect/HitEffect_B";

        public const string RESULT_FIREWORKS = "GameEffect/Lihua";

        public const string SNOW_FLAKE_BOMB = "GameEffect/xuhuafashe";
        public const string SNOW_FLAKE = "GameEffect/piaoxue";

    }
}
