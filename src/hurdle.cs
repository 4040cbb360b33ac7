/*
 * A car or bike entering this trigger either shows the second-chance panel once and freezes time,
 * or, after 1.5 seconds, shows the crash object and loads the Game Over scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class hurdle : MonoBehaviour {

	public Transform Crash;
	GameObject chance;
	/// <summary>
	/// Cleared on the first qualifying hit, so each hurdle offers the second chance at most once.
	/// </summary>
	bool saveMe=true;
	bool once=true;


	// Use this for initialization
	void Start () {
	chance = GameObject.Find ("Chance");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider coll) {

		if (coll.gameObject.tag=="car" || coll.gameObject.tag=="bike"){
			if (saveMe){
				saveMe=false;
				// Counts offers across sessions; at the cap the crash path runs instead.
				if (PlayerPrefs.GetInt("saveMe")<300000000){
					PlayerPrefs.SetInt("saveMe",PlayerPrefs.GetInt("saveMe")+1);
					for (int i=0;i<chance.transform.childCount;i++){
						chance.transform.GetChild(i).gameObject.SetActive(true);
						Time.timeScale=0;
					}
				}
				else{
				StartCoroutine("wait");
				}
			}
			else{
				StartCoroutine("wait");
			}
		}
	}
	IEnumerator wait() {
		yield return new WaitForSeconds(1.5f);
		Crash.gameObject.SetActive(true);
		PlayerPrefs.SetString("GameOver","Crashed");
						Application.LoadLevel("Game Over");
	}


	public static void callRoutine(){
		PlayerPrefs.SetString("GameOver","Crashed");
		Application.LoadLevel("Game Over");
	}
}
