// Replaces DOTween's TweenCallback, Ease and LoopType (the members the game uses).
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
        OutBack,
        InOutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }
}
