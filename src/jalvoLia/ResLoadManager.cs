/*
 * Instantiates prefabs from Resources, with an optional cache of preloaded copies. PreLoad
 * instantiates each path once under an inactive container and keeps that copy in _pool as a
 * template. ResLoad clones the template when preloading is requested and the path is cached;
 * otherwise it loads from Resources directly.
 */
using UnityEngine;
using System.Collections.Generic;

namespace jalvoLia
{
	public class ResLoadManager : Singleton<ResLoadManager>
	{
		Dictionary<string, GameObject> _pool;
		GameObject _preResContainer;

		private ResLoadManager()
		{
			_pool = new Dictionary<string, GameObject>();
		}

		/// <summary>
		/// 资源预加载
		/// </summary>
		public void PreLoad(params string[] resPaths)
		{
			if (_preResContainer == null)
			{
				_preResContainer = new GameObject("PreResContainer");
				// Inactive so that templates stay inactive in the hierarchy. Clones are created
				// without a parent.
				_preResContainer.SetActive(false);
			}
			for (int i = 0; i < resPaths.Length; i++)
			{
				if (!_pool.ContainsKey(resPaths[i]))
				{
					GameObject go = GameObject.Instantiate(Resources.Load(resPaths[i]), _preResContainer.transform) as GameObject;
					_pool.Add(resPaths[i], go);
				}
				else
				{
					// A duplicate path keeps its first template and only logs an error.
					Debug.LogError("PreLoad Key is exist:" + resPaths[i]);
				}
			}
		}

		/// <summary>
		/// 获取资源对象
		/// </summary>
		/// <param name="isPreLoad">是否采用预加载方式获取对象</param>
		public T ResLoad<T>(string resPath, bool isPreLoad) where T : MonoBehaviour
		{
			// If the cloned template lacks T, the clone is destroyed and the path is loaded again
			// from Resources.
			if (isPreLoad && _pool.ContainsKey(resPath))
			{
				GameObject go = GameObject.Instantiate(_pool[resPath]);
				T component = go.GetComponent<T>();
				if (component != null)
				{
					return component;
				}
				GameObject.Destroy(go);
			}
			return GameObject.Instantiate<T>(Resources.Load<T>(resPath));
		}

		/// <summary>
		/// 获取资源游戏对象
		/// </summary>
		public GameObject ResLoad(string resPath, bool isPreLoad)
		{
			if (isPreLoad && _pool.ContainsKey(resPath))
			{
				GameObject go = GameObject.Instantiate(_pool[resPath]);
				return go;
			}
			return GameObject.Instantiate(Resources.Load(resPath)) as GameObject;
		}
	}
}
