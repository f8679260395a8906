/*
 * Each physics step, while speed is positive and the pause flag in PlayerPrefs is 0, turns toward
 * temp and moves forward.
 */
using UnityEngine;

public class waypoints2 : MonoBehaviour {
	
	public float speed;
	private Quaternion rotation;
	public Transform temp;
	
	
	void FixedUpdate () {
		if (speed > 0 && PlayerPrefs.GetInt ("pausemenu") == 0) {
			rotation = Quaternion.LookRotation (temp.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 5);
			transform.Translate (0, 0, speed * Time.deltaTime);
		}
	}

}
