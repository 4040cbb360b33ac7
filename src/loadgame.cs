/*
 * At startup it enables auto-rotation, keeps the screen awake and resets six PlayerPrefs flags to
 * 0. After one second it loads the "Vehicle Selection" scene.
 */
using UnityEngine;
using System.Collections;

public class loadgame : MonoBehaviour {

	void Start () 
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		PlayerPrefs.SetInt("LevelCB",0);
		PlayerPrefs.SetInt("CBGameOver",0);
		PlayerPrefs.SetInt("ACGameOver",0);
		PlayerPrefs.SetInt("AdColony",0);
		PlayerPrefs.SetInt("saveMe",0);
		PlayerPrefs.SetInt("chartboost",0);
		StartCoroutine("loadgamee");
	}
	IEnumerator loadgamee()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevel("Vehicle Selection");
	}
}
