/*
 * Shows a typed-out level briefing and turns on the chosen vehicle. Start picks the briefing by
 * scene name and starts printBrief, which adds one character per tick with a sound. Update then
 * steps through targetsArray and restarts the typing with an enemy message.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class followhorse : MonoBehaviour {

public Transform target;
public GameObject[] fighter;
public GameObject hudcam;
public GameObject[] fighterCamera;
public GameObject[] targetsArray;
public Transform[] Bikes;
public float distance;
public float height;
public float heightDamping = 2.0f;
public float rotationDamping = 3.0f;
public int index;
private int temp;
public string brief;
public TextMesh breff;
public AudioClip adio;
private int count = -1;
public char[] allBrief;
[HideInInspector]
public float side;

public void Start() {
// Saves the full target count under the key "TargetsRemaining".
PlayerPrefs.SetInt("TargetsRemaining",targetsArray.Length);

if(Application.loadedLevelName=="Level1")
{

brief="Perform 2 Stunt";

}else if(Application.loadedLevelName=="Level2")
{

brief="Perform 3 Stunts. Come On!";

}
else if(Application.loadedLevelName=="Level3")
{

brief="Perform 4 Stunts. Beware of Fences ";

}else if(Application.loadedLevelName=="Level4")
{
brief="Perform 4 Stunts. Beware of Hurdles";

} else if(Application.loadedLevelName=="Level5")
{

brief="Beware of Road Hurdles";

}
else if(Application.loadedLevelName=="Level6")
{

brief="Perform 5 Stunts";

}
else if(Application.loadedLevelName=="Level7")
{

brief="Perform 5 Stunts.come on!";

}
else if(Application.loadedLevelName=="Level8")
{

brief="Perform 6 Stunts.come on";

} else if(Application.loadedLevelName=="Level9")
{

brief="Reach at the Destination in the given time";

}
else if(Application.loadedLevelName=="Level10")
{

brief="Drive to the hospital in the given time";

}
else if(Application.loadedLevelName=="Level11")
{

brief="Drive to the bank ";

}  
else if(Application.loadedLevelName=="Level12")
{

brief="Drive to the End of the Road ";

}  else if(Application.loadedLevelName=="Level13")
{

brief="Perform Stunt To find Your Destination ";

}  else if(Application.loadedLevelName=="Level14")
{

brief="Drive Carefully, Beware of Fire";

}
else if(Application.loadedLevelName=="Level15")
{

brief="Drive To the End of the Bridge";

}

// allBrief is filled here but printBrief reads brief directly.
allBrief=brief.ToCharArray();
		// The first character appears after one second, then one every 0.02 seconds.
		InvokeRepeating("printBrief", 1 , 0.02f);

// Vehicle values 1 to 4 map to Bikes[0] to Bikes[3], and any other value turns on none.
if(PlayerPrefs.GetInt("Vehicle")==1)
{
Bikes[0].gameObject.SetActive(true);

}else if(PlayerPrefs.GetInt("Vehicle")==2)
{

Bikes[1].gameObject.SetActive(true);

}else if(PlayerPrefs.GetInt("Vehicle")==3)
{

Bikes[2].gameObject.SetActive(true);

}else if(PlayerPrefs.GetInt("Vehicle")==4)
{

Bikes[3].gameObject.SetActive(true);

}


}

public void printBrief()
{

// count starts at -1, so the first call shows brief[0].
count+=1;
audio.PlayOneShot(adio);

if(count < brief.Length)
{
breff.text +=  brief[count] ;
}
else
{
// CancelInvoke with no arguments stops every pending Invoke on this component.
CancelInvoke();
audio.Stop();
}

}


public void skipme()
{

}





public void Update() {

// Moves at most one target per frame until index reaches the last element; with three targets and
// index 0, it goes to 1, then 2, then stops.
if(targetsArray.Length-1>index){
index++;
target=targetsArray[index].transform;
brief="Destory your enemy named  :  "+target.name;
// Resetting count and clearing the text restarts the typing from the first character.
count = -1;
breff.text ="";

CancelInvoke();
InvokeRepeating("printBrief", 1 , 0.02f);
}
}
}
