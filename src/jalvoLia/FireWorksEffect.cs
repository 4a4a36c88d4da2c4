/*
 * Fireworks effect reused through the effect manager under one order name. Spawn reuses or
 * instantiates it on the sprite layer, places it, optionally plays it, and returns it so the
 * three-argument overload can rotate it. Clean hands the order name to the manager.
 */
using UnityEngine;

namespace jalvoLia
{
  public class FireWorksEffect
  {
    private string _order = "Lihua";
    private string _resPath = ResPath.RESULT_FIREWORKS;

    public FireWorksEffect() { }

    public EffectBehaviour Spawn(Vector3 pos, bool isPlay)
    {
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
      return effect;
    }

    public void Spawn(Vector3 pos, Vector3 rotate, bool isPlay)
    {
      EffectBehaviour effect = Spawn(pos, isPlay);
      effect.transform.localRotation = Quaternion.Euler(rotate);
    }

    public void Clean()
    {
      EffectManager.Instance.Clean(_order);
    }
  }
}
