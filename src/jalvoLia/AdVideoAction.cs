/*
 * Rewarded video action: OnReward marks the current showing as rewarded, and OnClose runs the
 * completion callback only when that mark is set, then clears it and loads the next video. Errors
 * trigger a reload after a _reloadTime delay.
 */
using System.Collections;
using UnityEngine;

namespace jalvoLia
{
    public class AdVideoAction : AdAction
    {
        /// <summary>
        /// Set by OnReward, then read and cleared in OnClose, so a video closed before its reward
        /// event completes nothing.
        /// </summary>
        private bool _isReward;

        public AdVideoAction() : base()
        {
            _event = new AdEventListen();
            _event.OnLoad = OnLoad;
            _event.OnClick = OnClick;
            _event.OnShow = OnShow;
            _event.OnClose = OnClose;
            _event.OnError = OnError;
            _event.OnReward = OnReward;
        }


        public override void OnLoad(string id)
        {
            base.OnLoad(id);
        }


        public override void OnClose(string id)
        {
            base.OnClose(id);
            if (_isReward && _onComplete != null)
            {
                // Enqueued to run on Unity's main thread rather than on the calling thread.
                UnityMainThreadDispatcher.Instance().Enqueue(_onComplete);
            }

            _isReward = false;
            Singleton<AdManager>.Instance.LoadVideo(id);
        }


        public override void OnReward(string id, string type, float cost)
        {
            base.OnReward(id, type, cost);
            _isReward = true;
        }


        public override void OnError(string id, string msg)
        {
            base.OnError(id, msg);
            CoroutineWrap.Singleton().Do2Coroutine(Reload(id));
        }


        IEnumerator Reload(string id)
        {
            yield return new WaitForSeconds(_reloadTime);
            Singleton<AdManager>.Instance.LoadVideo(id);
        }
    }
}
