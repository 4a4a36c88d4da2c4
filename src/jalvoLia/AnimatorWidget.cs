/*
 * Drives an Animator state and reports when it has played through once. Play enables the Animator,
 * starts a state and re-arms the check in Update. Update then calls the callback set by
 * SetCallback and, if IsDestory is set, destroys this GameObject.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class AnimatorWidget : MonoBehaviour
    {
        public Animator Animer;

        public bool IsDestory;
        private System.Action finishCallback;

        private int _LayerIndex;
        private bool _IsPause;


        private void Awake()
        {
            if (Animer == null)
            {
                Animer = GetComponent<Animator>();
            }
            // Starting unpaused means Update watches the layer's current state from the first
            // frame, before any Play call.
            _IsPause = false;
            _LayerIndex = 0;
        }

        /// <summary>
        /// The callback fires once when normalizedTime reaches 1; _IsPause then stops the check
        /// until the next Play.
        /// </summary>
        private void Update()
        {
            if (!_IsPause)
            {
                if (Animer.GetCurrentAnimatorStateInfo(_LayerIndex).normalizedTime >= 1.0f)
                {
                    _IsPause = true;
                    if (finishCallback != null)
                    {
                        finishCallback();
                    }
                    if (IsDestory)
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }

        public void Play(string name)
        {
            if (Animer.enabled == false)
            {
                Animer.enabled = true;
            }
            _IsPause = false;
            // On an inactive object the state is not started, but the check is still re-armed.
            if (gameObject.activeInHierarchy)
            {
                Animer.Play(name);
            }
        }

        public void Recover()
        {
            Animer.enabled = true;
        }

        public void Pause()
        {
            Animer.enabled = false;
        }

        /// <summary>
        /// An index not below layerCount falls back to layer 0 with an error; for example, index 2
        /// on an Animator with 2 layers uses 0.
        /// </summary>
        public void AddStateInfo(int layerIndex)
        {
            if (layerIndex < Animer.layerCount)
            {
                _LayerIndex = layerIndex;
            }
            else
            {
                _LayerIndex = 0;
                Debug.LogError("动画层数错误：" + layerIndex);
            }
        }

        public void SetCallback(System.Action callback)
        {
            finishCallback = callback;
        }
        
    }
}
