/*
 * Pooled bullet with a body renderer and a tail renderer. isDirty set to true marks it free for
 * reuse, Clean stops its tweens and parks it, and SetSprite colours it from global fire-power
 * data.
 */
using UnityEngine;
using DG.Tweening;

namespace jalvoLia
{
  public class Bullet : MonoBehaviour
  {
    public bool isDirty;

    private SpriteRenderer _renderer;
    private SpriteRenderer _rendererTail;
    private Transform _Tran;   
    private float _wide;
    private float _wideHalf;

    public Transform tran
    {
      get { return _Tran; }
    }

    public float wideHalf
    {
      get { return _wideHalf; }
    }

    public float wide
    {
      get { return _wide; }
    }

    private void Awake()
    {
      // Needs at least two SpriteRenderers in its hierarchy: the first is the body, the second the
      // tail.
      _Tran = transform;

      SpriteRenderer[] renderes = GetComponentsInChildren<SpriteRenderer>();
      _renderer = renderes[0];    
      _rendererTail = renderes[1];

      // Width is the sprite's pixel width plus 4, divided by 100, so a 96-pixel sprite gives 1.0
      // and a half-width of 0.5.
      _wide = (_renderer.sprite.textureRect.width + 4.0f) / 100.0f;
      _wideHalf = _wide / 2.0f;
      isDirty = false;
    }

    private void Start()
    {
    }

    public void Clean()
    {
      _Tran.DOKill();
      _Tran.localPosition = GameGlobalData.GameItemHidePos;
      isDirty = true;
    }

    public void SetParent(Transform parent)
    {
      _Tran.SetParent(parent);
      _renderer.sortingOrder = _renderer.sortingOrder + (int)parent.localPosition.z;
    }

    public void SetSprite()
    {
      int level = GameGlobalData.FirePowerLevel;
      // The level wraps every 11 steps, so level 5 blends the tail 5/11 of the way between the two
      // colours and level 11 starts over.
      float t = Mathf.Clamp01(level % 11.0f / 11.0f);
      _rendererTail.color = Color.Lerp(GameGlobalData.BallColor_0, GameGlobalData.BallColor_4, t);

      _renderer.color = GameGlobalData.CurBulletColor;
    }
  }
}
