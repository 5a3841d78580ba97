/*
 * At start, logs errors for an unset package name or GameInterface, then quits when
 * GameManager.CheckPackage returns false.
 */
using UnityEngine;
using System;

public class RALMEVELCheck : MonoBehaviour {

	void Start () {
		if ("test".Equals(GameR.packageName))
		{
			Debug.LogError("Package Name Not Set");
		}
		if (GameInterface.gameInterface == null)
		{
			Debug.LogError("GameInterface Not Set");
		}
		if (!GameManager.CheckPackage())
		{
			Application.Quit();
		}
	}
	
	// Update is called once per frame
	void Update () {
        
	}

}
