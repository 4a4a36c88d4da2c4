// Replaces DOTween's TweenSettingsExtensions: the chained settings the game uses.
namespace DG.Tweening
{
    /// <summary>
    /// Unlike DOTween, which returns a null or killed tween unchanged, these setters make no such
    /// check: a null tween throws and a killed one still gets the setting.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // loops -1 repeats forever; 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // Tweens are not pooled here, so this only keeps the call valid.
        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween
        {
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }
    }
}
