/*
 * Interstitial ad action that routes AdEventListen callbacks to its own overrides and runs the
 * completion callback on close. It keeps an interstitial queued by reloading right after each
 * close, and after each error once _reloadTime seconds have passed.
 */
using System.Collections;
using UnityEngine;

namespace jalvoLia
{
    public class AdInterAction : AdAction
    {
        /// <summary>
        /// Each listener slot points at this instance's override, so events raised through _event
        /// reach the logic below.
        /// </summary>
        public AdInterAction() : base()
        {
            _event = new AdEventListen();
            _event.OnLoad = OnLoad;
            _event.OnClick = OnClick;
            _event.OnShow = OnShow;
            _event.OnClose = OnClose;
            _event.OnError = OnError;
        }


        public override void OnLoad(string id)
        {
            base.OnLoad(id);
        }


        public override void OnClose(string id)
        {
            base.OnClose(id);
            // The callback is invoked directly here, not queued to the main thread as the video
            // action does.
            if (_onComplete != null)
            {
                _onComplete();
            }

            Singleton<AdManager>.Instance.LoadInterstitial(id);
        }


        public override void OnError(string id, string msg)
        {
            base.OnError(id, msg);
            CoroutineWrap.Singleton().Do2Coroutine(ReloadInter(id));
        }


        IEnumerator ReloadInter(string id)
        {
            yield return new WaitForSeconds(_reloadTime);
            Singleton<AdManager>.Instance.LoadInterstitial(id);
        }
    }
}
