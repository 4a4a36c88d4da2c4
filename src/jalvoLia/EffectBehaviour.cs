/*
 * Controls the life of one particle effect. On Awake it caches its ParticleSystem and all child
 * renderers and, unless isDestroy is set, joins the EffectManager pool under effectOrder. Update
 * counts time, and once deathtimer seconds pass it either destroys the object or cleans it back
 * into the pool. A cleaned effect is inactive, so GetEffect can hand it out again.
 */
using UnityEngine;

namespace jalvoLia
{
    public class EffectBehaviour : MonoBehaviour
    {
        private float _timer;
        private ParticleSystem _particleSystem;
        private ParticleSystemRenderer[] _renderers;
        // The parent's z last added to the renderers' sorting order.
        private int _order;

        public bool isDestroy;

        public string effectOrder;

        public float deathtimer = 10f;

        

        private void Awake()
        {
            _particleSystem = GetComponent<ParticleSystem>();
            _renderers = GetComponentsInChildren<ParticleSystemRenderer>();
            if (!isDestroy)
            {
                EffectManager.Instance.Add(effectOrder, this);
            }
        }
        private void Start()
        {

        }

        private void Update()
        {
            // An inactive object gets no Update, so the timer only runs while the effect is shown;
            // Clean resets it to zero for the next use.
            _timer += Time.deltaTime;
            if (_timer >= deathtimer)
            {
                if (isDestroy)
                {
                    Destroy(this.gameObject);
                }
                else
                {
                    Clean();
                }
            }
        }

        public void SetParent(Transform parent)
        {
            this.transform.SetParent(parent);
            if (_renderers != null)
            {
                // The cast drops the fraction of z. For example, a first parent at z 40 adds 40 to
                // every renderer, and moving to a parent at z 0 then subtracts 40.
                int order = (int)parent.localPosition.z;
                for (int i = 0; i < _renderers.Length; i++)
                {
                    // Only the change from the offset added before is applied, so setting a parent
                    // again does not add the offset twice.
                    _renderers[i].sortingOrder += order - _order;
                }
                _order = order;
            }
        }

        public void Clean()
        {
            Stop();
            _timer = 0;
            this.gameObject.SetActive(false);
        }

        public void Stop()
        {
            if (_particleSystem != null)
            {
                _particleSystem.Stop(true);
            }
        }

        public void Pause()
        {
            if (_particleSystem != null)
            {
                _particleSystem.Pause(true);
            }
        }

        public void Play()
        {
            if (_particleSystem != null)
            {
                // Rewinding to time 0 makes a pooled effect replay from the start; true also plays
                // the child systems.
                _particleSystem.time = 0.0f;
                _particleSystem.Play(true);
            }
        }
    }
}
