/*
 * Controls a sprite shadow that stays at a fixed height, stretches horizontally to a requested
 * width and fades as curY rises. Stop kills its tweens and hides it.
 */
using DG.Tweening;
using UnityEngine;

namespace jalvoLia
{
    public class ShadowBehaviour : MonoBehaviour
    {
        private Transform _Tran;
        private SpriteRenderer _Renderer;
        private float _Width;

        private void Awake() {
            _Tran = transform;
            _Renderer = GetComponent<SpriteRenderer>();
            // Width of the sprite's texture rect in pixels, which SetSize divides by; e.g. a width
            // of 64 on a 128 pixel sprite gives an x scale of 0.5.
            _Width = _Renderer.sprite.textureRect.width;
        }

        public void SetParent(Transform parent, int orderLayer) {
            _Tran.SetParent(parent);
            _Renderer.sortingOrder = orderLayer;
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop() {
            _Renderer.DOKill();
            SetActive(false);
        }

        /// <summary>
        /// 设置是否激活状态
        /// </summary>
        /// <param name="isActive"></param>
        public void SetActive(bool isActive) {
            if (gameObject.activeSelf != isActive) {
                gameObject.SetActive(isActive);
            }
        }

        public void SetPos(float x) {
            _Tran.localPosition = new Vector3(x, GameGlobalData.BALL_SHADOW_Y, 0);
        }

        /// <summary>
        /// 设置透明度
        /// </summary>
        /// <param name="curY"></param>
        /// <param name="ballRadius"></param>
        public void SetAlpha(float curY, float ballRadius) {
            // range grows with curY, and alpha falls linearly from 1 at range 0 to 0 when range
            // equals dis, going negative beyond that. For example, ballRadius 0.5 makes dis about
            // 5.0, and a range of 2.5 then gives alpha 0.5.
            float range = GameGlobalData.SCENE_HEIGHT_HALF + curY - GameGlobalData.SHADOW_BORDER - GameGlobalData.PLATFORM_HEIGHT - ballRadius;
            float dis = 5.5000005f - ballRadius;
            float alpha = 1 - range / dis;
            _Renderer.color = new Color(_Renderer.color.r, _Renderer.color.g, _Renderer.color.b, alpha);
        }

        public void SetAlpha(float alpha) {
            _Renderer.color = new Color(_Renderer.color.r, _Renderer.color.g, _Renderer.color.b, alpha);
        }

        /// <summary>
        /// 设置阴影缩放
        /// </summary>
        /// <param name="width"></param>
        public void SetSize(float width) {
            float size = width / _Width;
            _Tran.localScale = new Vector3(size, 1, 1);
        }
    }
}
