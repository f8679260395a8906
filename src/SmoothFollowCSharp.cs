/*
 * Every frame after other updates, this object follows whatever is tagged CameraTarget. It eases
 * its yaw and height toward the target's, holding a fixed horizontal distance behind it, then
 * faces it.
 */
using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour
{

	public Transform target;
	public float distance = 6.0f;
	public float height = 1.5f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	[AddComponentMenu("Camera-Control/Smooth Follow")]

	void Start()
	{
		
	}


	void LateUpdate()
	{
		GameObject targetObject = GameObject.FindGameObjectWithTag("CameraTarget");
		// The target is looked up again each frame; if none exists, the camera stays where it is.
		target = targetObject ? targetObject.transform : null;
		if (!target)
			return;


		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		
		// LerpAngle takes the short way round, so easing from 350 toward 10 degrees passes through
		// 0 instead of sweeping back through 180.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

	
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		// Only the height is replaced by the eased value; x and z come straight from the offset.
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		transform.LookAt(target);
	}
}
