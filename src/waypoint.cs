/*
 * Walks an animal along an ordered array of target transforms, turning toward the current one and
 * moving forward every frame. Each trigger contact hides the marker just reached, advances the
 * index and shows the next marker, so only one marker is active at a time. When the last target is
 * reached, the animal stops colliding and simulating, plays idle, adds one to the "AnimalLoaded"
 * count in PlayerPrefs, calls BoardAnimals on the parent's AnimalController, moves under one of
 * three train cages chosen by its object name, and disables this component.
 */
using UnityEngine;

public class waypoint : MonoBehaviour {
	
	public float speed;
	public int wayPoint = 0;
	public Transform[] target;
	public float brake;

	public Quaternion rotation;
	public Transform temp;
	RaycastHit hit;

	public Vector3 fwd;
	public GameObject[] trainCages;
	public bool OnTrain = false;

	void Start(){
		transform.gameObject.transform.GetComponent<Animation>().Play ("walk");
	}

	// Update is called once per frame
	void Update () {
		fwd = transform.TransformDirection (transform.forward);
		temp = target [wayPoint];

		// Both branches call move(true), so the ray only fills hit and does not change the motion.
		if (Physics.Raycast (transform.position + Vector3.up * 0.3f, transform.forward, out hit, 20)) {
			move (true);
		} 

		else {
			move (true);
		} 
	}

	/// <summary>
	/// Takes no Collider, so any trigger contact advances the index, not just contact with the
	/// current marker.
	/// </summary>
	void OnTriggerEnter(){
		target[wayPoint].gameObject.SetActive (false);

		wayPoint++;
		if (wayPoint == target.Length) {
			
			gameObject.GetComponent<BoxCollider>().enabled = false;
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			transform.gameObject.transform.GetComponent<Animation>().Play ("idle");

			//to know enough animals are loaded
			PlayerPrefs.SetInt("AnimalLoaded", PlayerPrefs.GetInt("AnimalLoaded") + 1);
			// Runs before the reparenting below, so the parent reached here is the original one,
			// not a cage.
			transform.parent.GetComponent<AnimalController>().BoardAnimals();
		
			if (gameObject.name == "ELEPHANT" || gameObject.name == "LION" || gameObject.name == "FOX") {
			
				gameObject.transform.parent = trainCages [0].transform;
			}
			if (gameObject.name == "RHINOCEROS" || gameObject.name == "ZEBRA" || gameObject.name == "GOAT") {
			
				gameObject.transform.parent = trainCages [1].transform;
			}
			if (gameObject.name == "HIPPOPOTAMUS" || gameObject.name == "BEAR" || gameObject.name == "STANDARD_WOLF") {
			
				gameObject.transform.parent = trainCages [2].transform;
			}
			// Resetting here keeps the index in range for the line below: with three targets the
			// third hit makes wayPoint 3, which is reset to 0, so target[0] is shown again.
			wayPoint = 0;
			gameObject.GetComponent<waypoint> ().enabled = false ;


		} 

		//startpoint
		target[wayPoint].gameObject.SetActive (true);

	}


	public void checkLevels () {
		if (PlayerPrefs.GetInt ("Level") == 1) {
		
		}
	
	}



	void  move(bool move) {

		if (move) {
			rotation = Quaternion.LookRotation (temp.position - transform.position);
			// Each frame turns a fraction of the remaining angle, about deltaTime times 2, so the
			// turn eases in rather than snapping.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 2);
			// Moves along local forward at speed units per second.
			transform.Translate (0, 0, speed * Time.deltaTime);
		}

	}
}
