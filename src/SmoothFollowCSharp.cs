using UnityEngine;

[AddComponentMenu ("Camera-Control/Smooth Follow")]

public class SmoothFollowCSharp : MonoBehaviour {

	/// <summary>
	/// The target is reassigned from tempObj every frame, so a value set in the Inspector is
	/// overwritten.
	/// </summary>
	public Transform target;
	public GameObject tempObj;
	public float distance = 6.0f;
	public float height = 1.5f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	void Start () {
		tempObj = GameObject.FindGameObjectWithTag ("Player");
	}
	

	  void LateUpdate () {
		target = tempObj ? tempObj.transform : null;
		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Only yaw is damped, so the camera trails behind the vehicle's heading at a fixed
		// horizontal distance.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
	}
}
