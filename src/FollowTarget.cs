using UnityEngine;

public class FollowTarget : MonoBehaviour 
{
	
	
	public Transform target;
	public float distance = 6.0f;
	public float height = 1.5f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public Transform[] Targets;

	public GameObject tempObj;

	[HideInInspector]
	public int next = 0;

	void Start () 
	{
	
	}
	
	void LateUpdate () 
	{
		// Looks the target up by tag every frame, so whichever object currently carries the
		// AnimalCollider tag is followed.
		tempObj = GameObject.FindGameObjectWithTag ("AnimalCollider");
		target = tempObj != null ? tempObj.transform : null;

		// Get the transform of the target object to avoid null reference exceptions
		if (!target)
			return;
			 
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float currentRotationAngle = transform.eulerAngles.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Always look at the target
		transform.Rotate(new Vector3 (0,currentRotationAngle,0));
		transform.LookAt(target);
	}

	GameObject Nexttarget(int n){


		Targets[n].gameObject.SetActive (true);
		return Targets[n].gameObject;

	}
}
