/*
 * Serves as the base class for a UI screen backed by one root GameObject. A subclass calls
 * CreateView to load its prefab and set the root. OnShow then runs OnLoad and OnInit the first
 * time and activates the root, and OnHide deactivates it at once. Show and Hide instead play a 0.3
 * s scale-in or scale-out tween, and Hide deactivates the root when its tween ends.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace jalvoLia
{
    public class UIView : IView
    {
        private bool _IsInit;
        private bool _IsLoad;
        private bool _IsShow;

        private GameObject _Root;

        public bool IsInit
        {
            get
            {
                return _IsInit;
            }
        }

        public bool IsLoad
        {
            get
            {
                return _IsLoad;
            }
        }

        public bool IsShow
        {
            get
            {
                return _IsShow;
            }
        }

        public GameObject Root
        {
            get
            {
                return _Root;
            }
        }

        public virtual void OnInit()
        {
            _IsInit = true;
        }

        public virtual void OnLoad()
        {
            _IsLoad = true;
        }

        public virtual void OnShow(System.Action callback = null)
        {
            // Overrides of OnLoad and OnInit must call the base, or their flag stays false and
            // they run again on every OnShow.
            if (!_IsLoad)
            {
                OnLoad();
            }
            if (!_IsInit)
            {
                OnInit();
            }
            if (!_IsShow)
            {
                _IsShow = true;
                // The root must have been set by CreateView before the first show or hide.
                _Root.SetActive(_IsShow);
            }
        }

        public virtual void OnHide(System.Action callback = null)
        {
            if (_IsShow)
            {
                _IsShow = false;
                _Root.SetActive(_IsShow);
            }
        }

        /// <summary>
        /// 弹出动画
        /// </summary>
        /// <param name="tran"></param>
        public void Show(Transform tran, Vector3 to)
        {
            // Starting from zero makes every call pop in from nothing, even after Hide has left
            // the scale at zero.
            tran.localScale = Vector3.zero;
            tran.DOScale(to, 0.3f).SetAutoKill(true).SetEase(Ease.OutBack);
        }

        /// <summary>
        /// 缩小消失动画
        /// </summary>
        /// <param name="tran"></param>
        /// <param name="callback"></param>
        public void Hide(Transform tran, System.Action callback = null)
        {
            tran.DOScale(Vector3.zero, 0.3f).SetAutoKill(true).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                if (_IsShow)
                {
                    _IsShow = false;
                    _Root.SetActive(_IsShow);
                }
                if (callback != null)
                {
                    callback();
                }
            });
        }


        public virtual void OnDestory()
        {

        }

        public virtual void OnRegister()
        {

        }

        public virtual void OnRemove()
        {

        }

        protected void CreateView(string path, Transform parent = null)
        {
            // Resources.Load takes a path under a Resources folder without extension. The clone is
            // cast with as, so an asset that is not a GameObject leaves _Root null.
            _Root = GameObject.Instantiate(Resources.Load(path)) as GameObject;
            Transform tran = _Root.transform;
            if (parent != null)
            {
                tran.SetParent(parent);
            }
            GameUtils.SetTranOrigin(tran);
            GameUtils.SetUIStretch(tran);
        }
    }
}
