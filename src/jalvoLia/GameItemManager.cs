/*
 * Pools game items in lists keyed by string. Spawn returns the first dirty item under the key, or
 * instantiates the prefab from Resources, parents it to the sprite layer and stores it. Clean,
 * Pause and Continue forward only to the live items under a key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
  public class GameItemManager : Singleton<GameItemManager>
  {    
    private Dictionary<string, List<GameItem>> _poolDic;

    private GameItemManager()
    {
      _poolDic = new Dictionary<string, List<GameItem>>();
    }

    public T Spawn<T>(string key, string resPath) where T : GameItem, new()
    {
      if(_poolDic.ContainsKey(key) == false)
      {
        _poolDic.Add(key, new List<GameItem>());
      }

      List<GameItem> lists = _poolDic[key];
      for(int i = 0; i < lists.Count; i++)
      {
        if(lists[i].IsDirty)
        {
          // A key must hold only T items, because as T yields null for any other type.
          return lists[i] as T;
        }
      }

      T item = GameObject.Instantiate(Resources.Load<T>(resPath));
      item.SetParent(UIViewManager.Instance.GetLayerTran(UIViewManager.LAYER_SPRITE));      
      // The new item joins the pool now and becomes reusable once its own Clean marks it dirty.
      lists.Add(item);     

      return item;
    }

    public void Clean(string key)
    {
      // An unknown key gets an empty list, so the loop below does nothing.
      if (_poolDic.ContainsKey(key) == false)
      {
        _poolDic.Add(key, new List<GameItem>());
      }
      List<GameItem> lists = _poolDic[key];
      for (int i = 0; i < lists.Count; i++)
      {
        if (lists[i].IsDirty == false)
        {
          lists[i].Clean();
        }
      }
    }

    public void Pause(string key)
    {
      if (_poolDic.ContainsKey(key) == false)
      {
        _poolDic.Add(key, new List<GameItem>());
      }

      List<GameItem> lists = _poolDic[key];
      for (int i = 0; i < lists.Count; i++)
      {
        if (lists[i].IsDirty == false)
        {
          lists[i].Pause();
        }
      }
    }

    public void Continue(string key)
    {
      if (_poolDic.ContainsKey(key) == false)
      {
        _poolDic.Add(key, new List<GameItem>());
      }

      List<GameItem> lists = _poolDic[key];
      for (int i = 0; i < lists.Count; i++)
      {
        if (lists[i].IsDirty == false)
        {
          lists[i].Continue();
        }
      }
    }
  }
}
