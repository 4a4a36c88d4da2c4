/*
 * Base class for pooled sprite items. Awake caches the transform, the rigidbody and every child
 * SpriteRenderer. Clean marks the item dirty and parks it at the hide position, which lets
 * GameItemManager hand it out again. SetActive, Pause and Continue are empty hooks.
 */
using UnityEngine;

namespace jalvoLia
{
  public class GameItem : MonoBehaviour
  {    
    protected Transform _tran;
    protected Rigidbody2D _rig2D;
    protected SpriteRenderer[] _renderers;
    protected bool _isDirty;

    public GameItem() { }

    public bool IsDirty { get { return _isDirty; } }

    protected void Awake()
    {
      _isDirty = false;
      _tran = transform;
      _rig2D = GetComponent<Rigidbody2D>();
      _renderers = GetComponentsInChildren<SpriteRenderer>(true);
    }

    public virtual void SetParent(Transform parent)
    {
      _tran.SetParent(parent);
      _renderers[0].sortingOrder = _renderers[0].sortingOrder + (int)parent.localPosition.z;
      for (int i = 1; i < _renderers.Length; i++)
      {
        // Every other renderer copies the first renderer's raised order, so 3 under a parent at z
        // 10 becomes 13 for all of them.
        _renderers[i].sortingOrder = _renderers[0].sortingOrder;
      }
    }

    public virtual void SetActive(bool isActive)
    {      
    }

    public virtual void Pause()
    {
    }

    public virtual void Continue()
    {      
    }

    public virtual void Clean()
    {
      _isDirty = true;
      _tran.localPosition = GameGlobalData.GameItemHidePos;
    }
  }
}
