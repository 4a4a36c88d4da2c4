/*
 * Ejected shell. DropOut wakes the body, places it at a random tilt and pushes it up and to one
 * side. After 1.5 seconds, SetActive(false) freezes it, marks it reusable and parks it at the hide
 * position.
 */
using UnityEngine;

namespace jalvoLia
{
  public class BulletShell : GameItem
  {
    public BulletShell() { }

    private void Awake()
    {
      base.Awake();
    }

    public void DropOut(Vector3 pos, float dir)
    {
      SetActive(true);

      _tran.localPosition = pos;      
      _tran.localRotation = Quaternion.Euler(0.0f, 0.0f, Random.Range(0, 360));

      // A negative dir throws the shell left; zero or a positive value throws it right.
      if(dir < 0.0f)
      {
        _rig2D.AddForce(new Vector2(-100.0f, 200.0f));
      }
      else
      {
        _rig2D.AddForce(new Vector2(100.0f, 200.0f));
      }

      Timer.Register(1.5f, () => {
        SetActive(false);
      });
    }

    public override void SetActive(bool isActive)
    {
      if (isActive)
      {
        _isDirty = false;
        _rig2D.isKinematic = false;
      }
      else
      {
        _isDirty = true;
        _rig2D.isKinematic = true;
        _rig2D.velocity = Vector2.zero;
        _rig2D.angularVelocity = 0.0f;
        _tran.localPosition = GameGlobalData.GameItemHidePos;
      }
    }
  }
}
