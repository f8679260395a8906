/*
 * Drives a vehicle forward in FixedUpdate, steering toward any "waypoint"-tagged object a short
 * ray ahead hits, and driving straight on when the ray hits a "sign" or "indi" object or hits
 * nothing. Trigger callbacks hide one-time "Cube" and "Brake" markers and show a hint hand for
 * three seconds, play a stop sign's child animation on entry and exit, and load "Game Over" with
 * reason "Crash" on touching a "stopSign" or an "indi" whose second child light is on. Stopping
 * inside "StopPoint" unloads containers and pulls the camera in once. The pause state comes from
 * the "pausemenu" value in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class waypoints : MonoBehaviour {

	public float speed;
	private Quaternion rotation;
	private Transform temp;
	public GameObject[] signals;
	public GameObject[] forklift;
	public GameObject[] Controls;
	public float directionX;
	RaycastHit hit;
	private Vector3 fwd;
	private int nextSignal;
	public GameObject HudCamera;
	public GameObject mainCamera;
	/// <summary>
	/// Height of the ray origin above the pivot.
	/// </summary>
	float inc = 0.3f;
	/// <summary>
	/// One-shot latch: OnTriggerStay acts only while this is 1 and sets it to 0.
	/// </summary>
	private int stop = 1;


	void FixedUpdate () {

		// With directionX at 0 the ray points straight ahead; a positive value tilts it toward the
		// transform's right, a negative one toward its left. Range is 7 units.
		if (Physics.Raycast (transform.position + Vector3.up * inc, transform.forward + transform.right * directionX, out hit, 7)) {
			Debug.DrawLine (transform.position + Vector3.up * inc, hit.point, Color.red);


			// Only a waypoint hit changes heading; while paused nothing moves on this branch.
			if (hit.collider.tag == "waypoint") {
				if (PlayerPrefs.GetInt ("pausemenu") == 0) {
					temp = hit.transform;
					rotation = Quaternion.LookRotation (temp.position - transform.position);
					transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 5);
					transform.Translate (0, 0, speed * Time.deltaTime);
				} else {
				}
			} 


				else if (hit.collider.tag == "sign" || hit.collider.tag == "indi") {
					// Keeps driving straight, without turning; this branch does not read
					// pausemenu. A hit on any other tag moves nothing.
					transform.Translate (0, 0, speed * Time.deltaTime);
				}

			} else {
			if (PlayerPrefs.GetInt ("pausemenu") == 0) {
					transform.Translate (0, 0, speed * Time.deltaTime);
				} else {
					// A zero translation, so the vehicle holds still while paused.
					transform.Translate (0, 0, 0);
				}
			}

	}

	/// <summary>
	/// Started by name when a "Cube" marker is hit; hides the hint hand after three seconds.
	/// </summary>
	IEnumerator Delay(){
		yield return new WaitForSeconds (3);
		GameObject.Find ("Canvas").transform.FindChild ("pointing hand").gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Started by name when a "Brake" marker is hit; hides the hand the same way as Delay.
	/// </summary>
	IEnumerator Wait(){
		yield return new WaitForSeconds (3);
		GameObject.Find ("Canvas").transform.FindChild ("pointing hand").gameObject.SetActive (false);
	}




	void OnTriggerEnter(Collider col){
		if (col.GetComponent<Collider>().name == "Cube") {
			// Deactivating the marker makes each hint fire only once.
			col.GetComponent<Collider>().gameObject.SetActive (false);
			GameObject.Find ("Canvas").transform.FindChild ("pointing hand").gameObject.SetActive (true);
			StartCoroutine ("Delay");
		}
		if (col.GetComponent<Collider>().name == "Brake") {
			col.GetComponent<Collider>().gameObject.SetActive (false);
			GameObject.Find ("Canvas").transform.FindChild ("pointing hand").gameObject.SetActive (true);
			// For the brake hint the hand also plays its "pressBrake" animation.
			GameObject.Find ("Canvas").transform.FindChild ("pointing hand").transform.gameObject.GetComponent<Animation> ().Play ("pressBrake");
			StartCoroutine ("Wait");
		}



		/*SIGNAL*/
		if(col.GetComponent<Collider> ().tag == "sign") { // Stop sign object 
			

			col.GetComponent<Collider>().gameObject.transform.GetChild (0).transform.GetComponent<Animation> ().Play ("stopSignAnimation"); // back to Last
			// Set after Play, this slows that animation state to 0.6 times normal speed.
			col.GetComponent<Collider>().gameObject.transform.GetChild (0).transform.GetComponent<Animation> () ["stopSignAnimation"].speed = 0.6f; // back to Last Speed
		}
		/*END SIGNAL*/

		/*COLLISIONS*/

		if (col.GetComponent<Collider> ().tag == "stopSign") { // Stop sign object 
			PlayerPrefs.SetString ("GameOver", "Crash");
			Application.LoadLevel ("Game Over");
		}

		if (col.GetComponent<Collider> ().tag == "indi") { // Indi sign object 
			
			// Crashes only while child 1's light is on, which Signals turns on together with child
			// 0.
			if (col.transform.GetChild (1).GetComponent<Light> ().enabled == true) {
				PlayerPrefs.SetString ("GameOver", "Crash");
				Application.LoadLevel ("Game Over");
			}
		}

		/*END COLLISIONS*/

	}

	void OnTriggerStay(Collider other){
		if (other.GetComponent<Collider>().name == "StopPoint" && stop == 1) {
			// Requires speed at or below zero, so passing through the zone while moving does
			// nothing.
			if (speed <= 0) {
				HudCamera.GetComponent<GameManager>().UnLoadContainers ();
				mainCamera.GetComponent<SmoothFollowCSharp>().distance = 3;
				mainCamera.GetComponent<SmoothFollowCSharp>().height = 1.5f;
				// Clearing the latch keeps UnloadContainers from running on every later stay
				// callback.
				stop = 0;
			}
		}
	}
	
	void OnTriggerExit(Collider col){
		   
		/*SIGNAL*/

		if(col.GetComponent<Collider> ().tag == "sign") { // Stop sign object 

			// The exit animation is a separate clip, also played at 0.6 speed.
			col.GetComponent<Collider>().gameObject.transform.GetChild (0).transform.GetComponent<Animation> ().Play ("stopSignAnimation 1"); // back to Last
			col.GetComponent<Collider>().gameObject.transform.GetChild (0).transform.GetComponent<Animation> () ["stopSignAnimation 1"].speed = 0.6f; // back to Last Speed
		}
		/*END SIGNAL*/


	}

	/// <summary>
	/// Toggles nextSignal after every signal, so neighbours alternate: starting at 0, signal 0 gets
	/// lights 2 and 3, signal 1 lights 0 and 1, and so on. Because seven is odd, the flag ends
	/// flipped and the next run inverts every signal. The array needs at least seven entries.
	/// </summary>
	IEnumerator Signals(){

		for (int a = 0; a < 7; a++) {
		
			if (nextSignal == 1) {
				//North Light on 
				signals [a].transform.GetChild (0).GetComponent<Light>().enabled = true;
				signals [a].transform.GetChild (1).GetComponent<Light>().enabled = true;
				//EastWest Light off
				signals [a].transform.GetChild (2).GetComponent<Light>().enabled = false;
				signals [a].transform.GetChild (3).GetComponent<Light>().enabled = false;
				nextSignal = 0;
			} else if (nextSignal == 0) {
				//North Light off
				signals [a].transform.GetChild (0).GetComponent<Light>().enabled = false;
				signals [a].transform.GetChild (1).GetComponent<Light>().enabled = false;
				//EastWest Light on 
				signals [a].transform.GetChild (2).GetComponent<Light>().enabled = true;
				signals [a].transform.GetChild (3).GetComponent<Light>().enabled = true;
				nextSignal = 1;
			}
		}
		yield return new WaitForSeconds (15);
		// Restarts itself by name after the 15-second wait instead of looping, so one cycle runs
		// every 15 seconds.
		StartCoroutine ("Signals");
	}
}
