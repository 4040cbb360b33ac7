/*
 * Turns the object -0.2 degrees about Y each frame, so its speed depends on frame rate.
 */
using UnityEngine;

public class rotateCar : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
		transform.Rotate(0,-0.2f,0);
	}
}
