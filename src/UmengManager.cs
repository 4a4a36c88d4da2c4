/*
 * Unity component that survives scene loads and forwards application pause, resume and quit to
 * Umeng Analytics, logging each pause and resume.
 */
using UnityEngine;
using Umeng;
using System;

public class UmengManager : MonoBehaviour {

	void Awake () {
		UnityEngine.Object.DontDestroyOnLoad (this.transform.gameObject);
	}
	
	private void OnApplicationPause(bool isPause)
    {
		if (isPause)
        {
            Debug.Log("Umeng:----onPause");
            Analytics.onPause();
        }
        else
        {
			Debug.Log("Umeng:----onResume");
			Analytics.onResume();
        }
	}
	
	void OnApplicationQuit(){
		Analytics.onKillProcess ();
	}
}
