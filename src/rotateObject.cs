/*
 * Turns the object 0.3 degrees about Y each frame, the opposite way to rotateCar.
 */
using UnityEngine;

public class rotateObject : MonoBehaviour {


	void Start () 
	{
	
	}
	
	void Update () 
	{
		transform.Rotate(0,0.3f,0);
	}
}
