/*
 * Snow effect in two stages. The public Spawn shows the burst at the given spot and, one second
 * later through a timer, the falling flakes at the layer origin. Each stage reuses or instantiates
 * its effect under the order name and prefab picked by the type, and Clean clears both order
 * names.
 */
using UnityEngine;

namespace jalvoLia
{
  public class SnowEffect
  {
    public enum Type
    {
      Bomb,
      Flake,
    }

    /// <summary>
    /// Shared by both stages and overwritten on every private Spawn, so these hold whichever stage
    /// ran last.
    /// </summary>
    private string _order;
    private string _resPath;

    private string[] _orders = {
      "xuhuafashe",
      "piaoxue"
    };

    private string[] _resPaths = {
      ResPath.SNOW_FLAKE_BOMB,
      ResPath.SNOW_FLAKE
    };

    public SnowEffect() { }

    public void Spawn(Vector3 pos, bool isPlay)
    {
      Spawn(SnowEffect.Type.Bomb, pos, isPlay);
      Timer.Register(1.0f, () => {
        Spawn(SnowEffect.Type.Flake, Vector2.zero, isPlay);
      });
    }

    public void Clean()
    {
      for(int i = 0; i < _orders.Length; i++)
      {
        EffectManager.Instance.Clean(_orders[i]);
      }      
    }

    private void SetOrderAndPath(SnowEffect.Type type)
    {
      // The enum value indexes both arrays, so Bomb and Flake must stay in the same order as the
      // names and paths.
      int index = (int)type;
      _order = _orders[index];
      _resPath = _resPaths[index];
    }

    private void Spawn(SnowEffect.Type type, Vector3 pos, bool isPlay)
    {
      SetOrderAndPath(type);
      EffectBehaviour effect = EffectManager.Instance.GetEffect(_order);
      if (effect == null)
      {
        effect = GameObject.Instantiate(Resources.Load<EffectBehaviour>(_resPath));
        effect.SetParent(UIViewManager.Instance.GetLayerTran(UIViewManager.LAYER_SPRITE));
      }
      else
      {
        effect.gameObject.SetActive(true);
      }
      effect.transform.localPosition = pos;
      if (isPlay)
      {
        effect.Play();
      }
    }
  }
}
