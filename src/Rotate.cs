/*
 * Turns its object 0.1 degree about Y per frame, so the speed varies with frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	void Update () {

		transform.Rotate (0f, .1f, 0);
	}
}
