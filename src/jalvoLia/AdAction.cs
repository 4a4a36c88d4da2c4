/*
 * Tracks whether one ad placement is ready to show. OnLoad sets the flag, OnClose and OnError
 * clear it, and AdManager.IsLoad reads it through isLoade. Subclasses override the handlers and
 * supply the listener that Adevent returns, because this class never assigns _event.
 */
using UnityEngine;
using System;

namespace jalvoLia
{
	public class AdAction
	{
		protected bool _isLoade;
		protected AdEventListen _event;
		protected Action _onComplete;

        protected float _reloadTime = 10f;

        public AdAction()
		{
           

        }

        public bool isLoade { get { return _isLoade; } }
        public AdEventListen Adevent { get { return _event; } }
        /// <summary>
        /// Write-only. AdManager.OnComplete stores the caller's callback here before each show.
        /// </summary>
        public Action onComplete { set { _onComplete = value; } }

        public virtual void OnLoad(string id)
		{
			_isLoade = true;
		}

		public virtual void OnClick(string id)
		{

		}

		public virtual void OnClose(string id)
		{
			_isLoade = false;
		}

		public virtual void OnShow(string id)
		{

		}

		public virtual void OnReward(string id, string type, float cost)
		{

		}

		public virtual void OnError(string id, string msg)
		{
			_isLoade = false;
		}
	}
}
