/*
 * Each frame it looks up a tagged object and follows it. The object named MYindi tracks "car" and
 * copies its rotation, and any other object tracks "plyr". It takes the target's local x and z and
 * keeps its own height.
 */
using UnityEngine;

public class followTarget : MonoBehaviour {
	private GameObject target;
	 void Start () {
	
	}
	
	 void Update () {
		if(gameObject.name=="MYindi")
		{
			target=GameObject.FindGameObjectWithTag("car");
		}
		else
		{
			target=GameObject.FindGameObjectWithTag("plyr");
		}
		if(gameObject.name=="MYindi")
		{
			transform.rotation=target.transform.rotation;
		}
		transform.localPosition=new Vector3(target.transform.localPosition.x,transform.localPosition.y,target.transform.localPosition.z);
	}
}
