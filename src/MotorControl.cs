using UnityEngine;

public class MotorControl : MonoBehaviour {
	public Vector3 tempPosition;//where a second chance puts the car back
	void Start()
	{
		// Taken on the first frame, so later moves leave it unchanged.
		tempPosition=transform.position;
	}
}
