/*
 * Shows the hit effect at a 2D position. It reuses a pooled effect under its order name, or
 * instantiates the prefab onto the sprite layer, and plays it when asked.
 */
using UnityEngine;

namespace jalvoLia
{
  public class HitEffect
  {
    private string _order = "effect_hit";
    private string _resPath = ResPath.HIT_EFFECT;

    public HitEffect() { }

    public void Spawn(Vector2 pos, bool isPlay)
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
    }
  }
}
