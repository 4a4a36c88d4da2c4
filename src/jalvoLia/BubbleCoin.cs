/*
 * Coin bubble that shows "+value": the text flashes red while the bubble drops and wobbles for one
 * second, then it shrinks away, parks off screen and marks itself reusable.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace jalvoLia
{
    public class BubbleCoin : BubbleBase
    {
        public BubbleCoin() : base()
        {

        }

        private TextMeshPro _textMeshPro;
        private Sequence _sequence;

        private void Awake()
        {
            // This Awake hides the base one, so base.Awake is called here to set _tran before the
            // text lookup.
            base.Awake();
            _textMeshPro = GetComponentInChildren<TextMeshPro>();
        }

        public override void SetParent(Transform parent)
        {
            base.SetParent(parent);
            _textMeshPro.sortingOrder = _textMeshPro.sortingOrder + (int)parent.localPosition.z;
        }

        public override void Bubbling(string value, Vector2 start)
        {
            base.Bubbling(value, start);
            _textMeshPro.text = string.Format("+{0}", value);
            _tran.localScale = Vector2.one;
            _tran.localPosition = start;
            _textMeshPro.DOColor(new Color(1, 0, 0), 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);//闪烁
            _sequence = DOTween.Sequence();
            // Random.Range with int arguments excludes the upper bound, so the target world y is
            // always -1.
            _sequence.Insert(0f, _tran.DOMoveY(Random.Range(-1, 0), 1f, false).SetEase(Ease.Linear));
            _sequence.Insert(0f, _tran.DOShakeRotation(1f, new Vector3(0f, 0f, 30f), 10, 180f, false).SetLoops(-1, LoopType.Yoyo));//摇动
            // The shrink is appended, so it starts after the one-second drop, and its completion
            // recycles the bubble.
            _sequence.Append(_tran.DOScale(Vector2.zero, 0.3f).SetEase(Ease.Linear));
            _sequence.OnComplete(() =>
            {
                Bubbled();
            });
            _sequence.Play();
            _sequence.SetAutoKill(true);
        }

        public override void Bubbled()
        {
            _textMeshPro.DOKill(false);
            // Recycled bubbles are moved to (2000, 2000) and given white text instead of being
            // disabled.
            _tran.localPosition = new Vector2(2000, 2000);
            _textMeshPro.color = Color.white;
            base.Bubbled();
        }

        public override void Clean()
        {
            if (_sequence != null)
            {
                // The running sequence is killed without completing, and the bubble is then
                // recycled directly.
                _sequence.Kill(false);
            }
            Bubbled();
        }
    }
}
