/*
 * Shows the upgrade effect. A pooled instance is simply reactivated; otherwise the prefab is
 * loaded as a GameObject and instantiated, and its EffectBehaviour component is taken and parented
 * to the sprite layer. The effect is then positioned and played when asked.
 */
using UnityEngine;

namespace jalvoLia
{
  public class UpGradeEffect
  {
    private string _order = "HitEffect_B";
    private string _resPath = ResPath.UPGRADE_EFFECT;

    public UpGradeEffect() { }

    public void Spawn(Vector3 pos, bool isPlay)
    {
      EffectBehaviour effect = EffectManager.Instance.GetEffect(_order);
      if (effect == null)
      {
        Object pref = Resources.Load(_resPath) as GameObject;
        GameObject go = GameObject.Instantiate(pref) as GameObject;
        effect = go.GetComponent<EffectBehaviour>();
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
