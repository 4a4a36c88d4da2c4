/*
 * Floating text tip. Bubbling writes the text, places the tip and tweens it upward. When that
 * tween ends, Bubbled stops the text tweens, parks the tip off-screen at (2000, 2000) and hands it
 * back through the base class.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

namespace jalvoLia
{
  public class BubbleTip : BubbleBase
  {
    private TextMeshPro _textMeshPro;

    public BubbleTip() { }

    private void Awake()
    {
      base.Awake();     
      _textMeshPro = GetComponentInChildren<TextMeshPro>();
    }

    public override void SetParent(Transform parent)
    {
      base.SetParent(parent); 
      // The parent's z, truncated to an int, raises the text's draw order, so a parent at z 5 adds
      // 5.
      _textMeshPro.sortingOrder = _textMeshPro.sortingOrder + (int)parent.localPosition.z;
    }

    public override void Bubbling(string value, Vector2 start)
    {
      base.Bubbling(value, start);

      _textMeshPro.text = value;      
      _tran.localPosition = start;

      _tran.DOMoveY(start.y + 3.0f, 0.7f).OnComplete(() => {
        Bubbled(); 
      });      
    }

    public override void Bubbled()
    {
      _textMeshPro.DOKill();

      _tran.localPosition = new Vector2(2000f, 2000f);
      base.Bubbled();     
    }

    public override void Clean()
    {
      // The float-up is killed first so its end cannot free the tip again after reuse.
      _tran.DOKill();
      Bubbled();
    }
  }
}
