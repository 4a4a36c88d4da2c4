/*
 * Holds the game's draw layers and its registered UI views, as a singleton. Init finds the objects
 * named MainCamera and MainCanvas, then builds four UI layers as canvases under the main canvas
 * and one sprite layer as a plain object, each keyed by its constant. Views are registered under a
 * name and shown, hidden, fetched or removed by that name. A missing name or layer key logs an
 * error, and the call falls back to a default instead of throwing.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class UIViewManager : Singleton<UIViewManager>
    {
        #region

        /// <summary>
        /// Each key is both the dictionary key and the drawing order: the canvas sortingOrder for a
        /// UI layer, and the z position for the sprite layer.
        /// </summary>
        public const int LAYER_LONG = 1;
        public const int LAYER_SPRITE = 40;
        public const int LAYER_MID = 60;
        public const int LAYER_SHORT = 80;
        public const int LAYER_SHORTEST = 90;

        #endregion

        #region properties
        private Camera _MainCamera;
        private Canvas _MainCanvas;
        private Dictionary<int, GameLayer> _LayerDic;
        private Dictionary<string, UIView> _ViewDic;
        #endregion

        #region constructors

        private UIViewManager()
        {
            _LayerDic = new Dictionary<int, GameLayer>();
            _ViewDic = new Dictionary<string, UIView>();
        }
        #endregion

        #region getter&setter

        public Camera MainCamera
        {
            get
            {
                return _MainCamera;
            }
        }

        public Canvas MainCanvas
        {
            get
            {
                return _MainCanvas;
            }
        }
        #endregion

        #region public method

        public void Init()
        {
            // GameObject.Find returns null when no active object has the name, so both objects
            // must exist and be active before Init. Calling Init twice throws, because SetLayer
            // adds keys that already exist.
            _MainCamera = GameObject.Find("MainCamera").GetComponent<Camera>();
            _MainCanvas = GameObject.Find("MainCanvas").GetComponent<Canvas>();
            SetLayer(LAYER_LONG, Type.UI);
            SetLayer(LAYER_MID, Type.UI);
            SetLayer(LAYER_SHORT, Type.UI);
            SetLayer(LAYER_SHORTEST, Type.UI);
            SetLayer(LAYER_SPRITE, Type.Sprite);

        }

        public void LayerShake(int key, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true, TweenCallback callback = null)
        {
            Transform tran = GetLayerTran(key);
            float z = tran.localPosition.z;
            tran.DOShakePosition(duration, strength, vibrato, randomness, snapping, fadeOut).OnComplete(() =>
            {
                // Shaking moves the layer, so x and y are reset to zero after the shake. z is kept,
                // as the sprite layer holds its key there.
                tran.localPosition = new Vector3(0, 0, z);
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public Transform GetLayerTran(int key)
        {
            if (_LayerDic.ContainsKey(key))
            {
                return _LayerDic[key].Tran;
            }
            Debug.LogError("GetLayerTran Key is not contains:" + key);
            // Each miss creates a new empty GameObject in the scene, so the caller never gets
            // null.
            return new GameObject("ErrorObj").transform;
        }

        public int GetLayerOrder(int key)
        {
            if (_LayerDic.ContainsKey(key))
            {
                return _LayerDic[key].Layer;
            }
            Debug.LogError("GetLayerOrder Key is not contains:" + key);
            // A missing key yields order 1, the same value as LAYER_LONG.
            return 1;
        }

        public void RegisterView(string viewName, UIView view)
        {
            // OnRegister runs before the view is stored. A second registration under the same name
            // keeps the first view and skips OnRegister for the new one.
            if (!_ViewDic.ContainsKey(viewName))
            {
                view.OnRegister();
                _ViewDic.Add(viewName, view);
            }
            else
            {
                Debug.LogError("View register is contain:" + viewName);
            }
        }

        public void RemoveView(string viewName)
        {
            if (_ViewDic.ContainsKey(viewName))
            {
                // The view is only unregistered; its root GameObject is not destroyed.
                _ViewDic[viewName].OnRemove();
                _ViewDic.Remove(viewName);
            }
            else
            {
                Debug.LogError("View register is null:" + viewName);
            }
        }

        public void ShowView(string viewName, System.Action callback = null)
        {
            if (_ViewDic.ContainsKey(viewName))
            {
                _ViewDic[viewName].OnShow(callback);
            }
            else
            {
                Debug.LogError("ShowView is null:" + viewName);
            }
        }

        /// <summary>
        /// A call with a single name binds to the overload above with the optional callback,
        /// because C# prefers it over a params expansion. This overload passes no callbacks.
        /// </summary>
        public void ShowView(params string[] viewNames)
        {
            for (int i = 0; i < viewNames.Length; i++)
            {
                ShowView(viewNames[i]);
            }
        }

        public void HideView(string viewName, System.Action callback = null)
        {
            if (_ViewDic.ContainsKey(viewName))
            {
                _ViewDic[viewName].OnHide(callback);
            }
            else
            {
                Debug.LogError("HideView is null:" + viewName);
            }
        }

        public void HideView(params string[] viewNames)
        {
            for (int i = 0; i < viewNames.Length; i++)
            {
                HideView(viewNames[i]);
            }
        }

        public T GetView<T>(string viewName) where T : UIView
        {
            if (_ViewDic.ContainsKey(viewName))
            {
                // as T gives null when the registered view is not a T.
                return _ViewDic[viewName] as T;
            }
            Debug.LogError("GetView is null:" + viewName);
            // A new UIView cast with as is a fresh, unregistered view when T is UIView, and null
            // for any subclass of UIView.
            return new UIView() as T;

        }

        #endregion

        #region private method

        private void SetLayer(int key, Type type)
        {
            if (type == Type.UI)
            {
                GameObject layerObj = GameObject.Instantiate(Resources.Load("GameUI/UILayer")) as GameObject;
                // GraphicRaycaster lets the EventSystem hit UI graphics under this layer's canvas;
                // the prefab must carry the Canvas that GetComponent reads below.
                layerObj.AddComponent<GraphicRaycaster>();
                Transform tran = layerObj.transform;
                tran.SetParent(_MainCanvas.transform);
                GameUtils.SetTranOrigin(tran);
                GameUtils.SetUIStretch(tran);

                Canvas canvas = layerObj.GetComponent<Canvas>();
                canvas.name = "LayerUI_" + key;
                canvas.sortingOrder = key;
                _LayerDic.Add(key, new GameLayer(key, layerObj.transform));
            }
            else if (type == Type.Sprite)
            {

                GameObject layerObj = new GameObject("LayerUI_" + key);
                // Only the sprite layer carries its key in z. EffectBehaviour.SetParent reads that
                // z to offset renderer sorting order, for example by +40 for effects parented
                // here.
                layerObj.transform.localPosition = new Vector3(0, 0, key);
                _LayerDic.Add(key, new GameLayer(key, layerObj.transform));
            }
        }

        private enum Type
        {
            UI, Sprite
        }

        private class GameLayer
        {
            public int Layer;
            public Transform Tran;

            public GameLayer(int layer, Transform tran)
            {
                this.Layer = layer;
                this.Tran = tran;
            }
        }
        #endregion
    }
}
