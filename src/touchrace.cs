/*
 * Runs the race screen's touch controls, its countdown and its pause menu. Start spawns the
 * Resources prefab "1", clears race state and calls countDown once per second until racing is
 * enabled. Update casts a ray from Camra for every touch and acts on the hit collider's tag, name
 * or transform according to the touch phase, so several fingers are handled at once. Drive input
 * goes out as PlayerPrefs values, and the pause and retry choices change Time.timeScale and start
 * coroutines that act after one second.
 */
using UnityEngine;
using System.Collections;

public class touchrace : MonoBehaviour {
	/// <summary>
	/// It is static, so all instances share it and it keeps its value across scene reloads. Each
	/// release on chance's first child flips it.
	/// </summary>
	static bool addFlag=true;
	public Transform chance;
	public Camera Camra;//main camera
	RaycastHit hit; 
	Ray myRay;
	public Touch touch;

	public TextMesh _CountDown; 
	public AudioClip adioCountDown;

	public Transform pauseDialog;
	public Transform pausebutton;
	public Transform pauseBackGround;

	private int myTouchCount;

	public Transform perfectSwitch;
	public Transform goodSwitch;
	public Transform poorSwitch;
	public Transform head;
	public AudioClip adio;
	/// <summary>
	/// Makes hurdle.callRoutine run at most once per instance.
	/// </summary>
	private bool once=true;
	private int _count=3;
	public GameObject IH;
	public GameObject IH1;
	void Start()
	{
		Time.timeScale=1;
		Instantiate(Resources.Load("1"));
		// Unity names the spawned instance "1(Clone)", and that name is how Find locates it.
		// Children 1 and 2 are shown on pause and hidden on resume.
		IH=GameObject.Find("1(Clone)").transform.GetChild(1).gameObject;
		IH1=GameObject.Find("1(Clone)").transform.GetChild(2).gameObject;
		PlayerPrefs.SetInt ("race",0);
		PlayerPrefs.SetInt ("Gear",0);
		PlayerPrefs.SetInt ("WrongGearDecreaseSpeed",0);
		PlayerPrefs.SetInt("wheeling",0);
		// First tick after one second, then one tick every second.
		InvokeRepeating("countDown", 1, 1);
	}
	/// <summary>
	/// Starting from 3, the ticks show "2", "1" and "GO!". On the fourth tick _count is -1, so
	/// "race" is set to 1, the label is hidden and every invoke on this component is cancelled.
	/// </summary>
	void countDown()
	{		
		_count--;
		if(_count>0){
			_CountDown.text = _count.ToString();
		}
		else if(_count==0){
			_CountDown.text="GO!";
		}
		else{
			PlayerPrefs.SetInt ("race",1);
			_CountDown.gameObject.SetActive(false);
			CancelInvoke();
		}	
	}
	void Update()
	{
		for(int i=0; i<Input.touchCount; i++)
		{
			
			touch = Input.GetTouch(i);
			myRay = Camra.ScreenPointToRay(touch.position);
			if (Physics.Raycast(myRay, out hit))
			{		
				// On first contact the controls switch on, and the pause-dialog buttons dim to 30%
				// alpha to show they are pressed.
				if(Input.GetTouch(i).phase == TouchPhase.Began )
				{
					if(hit.collider.tag=="cambutton")
					{
						PlayerPrefs.SetInt("camChange",1);
					}
					if(hit.collider.tag=="race")
					{
						PlayerPrefs.SetFloat("race",1);
					}
					if(hit.collider.tag=="reverse")
					{
						PlayerPrefs.SetFloat("race",-1);
					}
					if(hit.collider.name=="Gear")
					{
						PlayerPrefs.SetInt("wheeling",1);
						audio.PlayOneShot(adio)   ;
					}
					// A press on pause shows an interstitial and places the dialog at a fixed
					// spot. Time only freezes when the finger lifts.
					if(hit.collider.transform == pausebutton)
					{
						AdMediator.showInterstitial();
						pauseDialog.gameObject.SetActive(true);
						pauseDialog.transform.localPosition=new Vector3(-4.21f,0,13);
						IH.SetActive(true);
						IH1.SetActive(true);
						
						MoreAppsHandler.instance.StartCoroutine(MoreAppsHandler.instance.updateUI(false));

					}	
					if(hit.collider.transform == pauseDialog.GetChild(0))
					{
						pauseDialog.GetChild(0).GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.3f);
					}
					if(hit.collider.transform == pauseDialog.GetChild(1))
					{
						pauseDialog.GetChild(1).GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.3f);
					}
					if(hit.collider.transform == pauseDialog.GetChild(2))
					{
						pauseDialog.GetChild(2).GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.3f);
					}
					
				}
				// Held controls set their values again each frame. Moved touches are not handled,
				// so values set at Began stay until release.
				if(Input.GetTouch(i).phase == TouchPhase.Stationary )
				{
					if(hit.collider.name=="Gear")
					{
						PlayerPrefs.SetInt("wheeling",1);
					}
					if(hit.collider.tag=="race")
					{
						PlayerPrefs.SetFloat("race",1);
					}
					if(hit.collider.tag=="reverse")
					{
						PlayerPrefs.SetFloat("race",-1);
					}
					
				}
				// A release only registers when the lifted finger's ray still hits that control.
				if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
				{
					if(hit.collider.tag=="cambutton")
					{
						PlayerPrefs.SetInt("camChange",0);
					}
					if(hit.collider.tag=="race")
					{
						PlayerPrefs.SetFloat("race",0);
					}
					if(hit.collider.name=="Gear")
					{
						PlayerPrefs.SetInt("wheeling",0);
						PlayerPrefs.SetFloat("zoom",0);
						PlayerPrefs.SetInt("Gear",0);
					}
					if(hit.collider.tag=="reverse")
					{
						PlayerPrefs.SetFloat("race",0);
					}
					if(hit.collider.gameObject==head.GetChild(0).gameObject)
					{
						head.animation.Play("headerAni");
					}
					if(hit.collider.tag=="hs")
					{
						head.animation.Play("headerAni 1");
					}
					// Freezes scaled time and all audio. The dialog buttons below undo this.
					if(hit.collider.transform == pausebutton)
					{
						Time.timeScale=0 ;					
						AudioListener.pause=true;
						pauseDialog.gameObject.SetActive(true);
						pauseBackGround.gameObject.SetActive(true);
					}	
					// Time scale is set back to 1 before each coroutine starts, because
					// WaitForSeconds counts scaled time and would not finish at 0.
					if(hit.collider.transform == pauseDialog.GetChild(0))
					{
						Time.timeScale=1;
						pauseDialog.animation.Play();
						StartCoroutine ("resumeGame");
						pauseDialog.GetChild(0).GetComponent<SpriteRenderer>().color=new Color(1,1,1,1f);
					}
					if(hit.collider.transform == pauseDialog.GetChild(1))
					{
						Time.timeScale=1;
						StartCoroutine ("restartLevel");				
						pauseDialog.animation.Play();
						pauseDialog.GetChild(1).GetComponent<SpriteRenderer>().color=new Color(1,1,1,1f);
					}
					if(hit.collider.transform == pauseDialog.GetChild(2))
					{
						pauseDialog.animation.Play();
						Time.timeScale=1;
						StartCoroutine ("loadMenu");				
						pauseDialog.GetChild(2).GetComponent<SpriteRenderer>().color=new Color(1,1,1,1f);
					}
					// Moves the car back to MotorControl.tempPosition and hides every chance
					// option.
					if(hit.collider.transform == chance.GetChild(0))//play
					{
						Time.timeScale=1;				
						if(addFlag){
							addFlag=false;
						}
						else{
							addFlag=true;
						}
						GameObject.FindGameObjectWithTag("car").transform.position=GameObject.FindGameObjectWithTag("car").GetComponent<MotorControl>().tempPosition;
						for(int j=0;j<chance.transform.childCount;j++)
						{
							chance.transform.GetChild(j).gameObject.SetActive(false);
						}
						
					}
					if(hit.collider.transform == chance.GetChild(1))//same lap
					{
						Time.timeScale=1;
						for(int j=0;j<chance.transform.childCount;j++)
						{
							chance.transform.GetChild(j).gameObject.SetActive(false);
						}		
						GameObject.Find("UICamera").transform.GetChild(GameObject.Find("UICamera").transform.childCount-1).gameObject.SetActive(true);
						if(once){
							once=false;
							hurdle.callRoutine();
						}
					}
				}
				
			}
		}
	}
	
	/// <summary>
	/// One second after resume is released, it unpauses audio and hides the dialog, the background
	/// and both overlays.
	/// </summary>
	IEnumerator resumeGame()
	{
		yield return new WaitForSeconds(1);
		AudioListener.pause=false;  
		pauseDialog.gameObject.SetActive(false);
		pauseBackGround.gameObject.SetActive(false);  
		IH.SetActive(false);
		IH1.SetActive(false);
		StopCoroutine("waitt_RE");			
	}
	IEnumerator loadMenu()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevel("Vehicle Selection");			
	}
	/// <summary>
	/// Reloads the current scene by index one second after restart is released.
	/// </summary>
	IEnumerator restartLevel()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevel(Application.loadedLevel);			
	}
}
