/*
 * Shows the bomb explosion effect. It takes a pooled effect from the effect manager under its
 * order name, or else instantiates the prefab onto the sprite layer. It then places the effect and
 * plays it when asked.
 */
using UnityEngine;

namespace jalvoLia
{
  public class BombEffect
  {
    private string _order = "Explosion3";
    private string _resPaths = ResPath.BOMB_EFFECT;

    public BombEffect() { }
    
    public void Spawn(Vector3 pos, bool isPlay)
    {
      EffectBehaviour effect = EffectManager.Instance.GetEffect(_order);
      if (effect == null)
      {
        effect = GameObject.Instantiate(Resources.Load<EffectBehaviour>(_resPaths));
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
