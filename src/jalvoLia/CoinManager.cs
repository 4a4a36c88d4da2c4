/*
 * Decides what a drop at a position yields. ChanceOperate either allows one weapon prop or falls
 * back to coins. Spawn then builds coins from each CoinVO, or passes the chosen type to Sqawn,
 * which drops a single prop from the shared game-item pool.
 */
using UnityEngine;

namespace jalvoLia
{
  public class CoinManager : Singleton<CoinManager>
  {
    public enum Type
    {
      Coin,
      SBullet,
      Ice,
      Shot,
      Wingman,
      Protect
    }

    private GameItemManager _gameItemMgr;
    private BallManger _ballMgr;

    private CoinManager()
    {      
      _gameItemMgr = GameItemManager.Instance;
      _ballMgr = BallManger.Instance;
    }

    public void Spawn(CoinVO[] coinVO, Vector2 pos)
    {
      CoinManager.Type type = ChanceOperate();
      if (type == CoinManager.Type.Coin)
      {
        for (int i = 0; i < coinVO.Length; i++)
        {
          // Each CoinVO slot i spawns Count coins using sprite i, so counts [3, 1] give three
          // coins with sprite 0 and one with sprite 1.
          for(int j = 0; j < coinVO[i].Count; j++)
          {
            Coin coin = _gameItemMgr.Spawn<Coin>(ResPath.BATTLE_COIN, ResPath.BATTLE_COIN);
            coin.SetInit(coinVO[i], pos, i);            
            coin.AddForce();
          }
        }
      }
      else
      {
        Sqawn(pos, type);
      }
    }

    public void Sqawn(Vector2 pos, CoinManager.Type type)
    {      
      switch (type)
      {
        case CoinManager.Type.SBullet:
        case CoinManager.Type.Ice:
        case CoinManager.Type.Shot:
        case CoinManager.Type.Wingman:        
        case CoinManager.Type.Protect:
          // All five prop types share one prefab and one pool key; DropOut receives the type.
          PropsItem item = _gameItemMgr.Spawn<PropsItem>(ResPath.SBULLETITEM, ResPath.SBULLETITEM);
          item.DropOut(pos, type);
          break;
      }
    }

    private CoinManager.Type ChanceOperate()
    {
      if (GameGlobalData.HasDropWeapon == false)
      {
        float progress = _ballMgr.GetCurProgress();
        if (progress > 0.25f && progress < 0.8f)
        {
          // The roll runs from 1 to 99. With FailCount 2 and a record value of 10 the limit is 30,
          // so 30 of the 99 rolls drop a weapon.
          int chanceRoll = Random.Range(1, 100);
          int chanceLimit = (GameGlobalData.FailCount + 1) * GameGlobalData.ItemType_Weapon_H_Record;
          if(chanceRoll <= chanceLimit)
          {
            // While this flag stays true, each later call returns Coin.
            GameGlobalData.HasDropWeapon = true;

            // Values 1 to 5 map to SBullet through Protect, never to Coin.
            return (CoinManager.Type)Random.Range(1, 6);
          }
        }
        
      }
      
      return CoinManager.Type.Coin;
    }
  }
}
