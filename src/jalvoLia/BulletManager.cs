/*
 * Keeps every bullet ever created in one list. Spawn hands out the first dirty bullet, or creates,
 * parents and colours a new one. Clean parks the live bullets, and UpdateBulletSprite recolours
 * all of them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
  public class BulletManager : Singleton<BulletManager>
  {
    private List<Bullet> _ButtelList;

    private BulletManager() {
      _ButtelList = new List<Bullet>(); 
    }

    public Bullet Spawn()
    {
      for(int i = 0; i < _ButtelList.Count; i++)
      {
        if(_ButtelList[i].isDirty)
        {
          return _ButtelList[i];
        }
      }

      Bullet bullet = GameObject.Instantiate(Resources.Load<Bullet>("Bullet"));
      bullet.SetParent(UIViewManager.Instance.GetLayerTran(UIViewManager.LAYER_SPRITE));
      bullet.SetSprite();
      _ButtelList.Add(bullet);
      return bullet;
    }

    public void Clean()
    {
      for(int i = 0; i < _ButtelList.Count; i++)
      {
        if(_ButtelList[i].isDirty == false)
        {
          _ButtelList[i].Clean();
        }
      }
    }

    public void UpdateBulletSprite()
    {
      // Dirty bullets are recoloured too, so a reused bullet already shows the current colours.
      for (int i = 0; i < _ButtelList.Count; i++)
      {
        _ButtelList[i].SetSprite();
      }
    }
  }
}
