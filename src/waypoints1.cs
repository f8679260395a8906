/*
 * Drives a truck through the children of one of three path parents, switching path each time the
 * last child of the current one is reached. Every LateUpdate it reads the shared speed, aims at
 * the current child and either steers toward it or, if a short ray ahead hits a blocking tag or
 * named surface, raises the rigidbody's drag. Trigger contacts advance the child index, and a
 * collision with a "stopSign" loads "Game Over" with reason "Crash".
 */
using UnityEngine;

public class waypoints1 : MonoBehaviour {

	private int pathCounter = 0;
	public int waypoint1 = 0;
	private Transform target;
	public Transform next0;
	public Transform next;
	public Transform next1;
	public float speed = 2f;
	public float brake;
	
	public Quaternion rotation;
	public Transform temp;
	RaycastHit hit;
	public Vector3 fwd;
	float inc = 0.3f;
	
	void Awake(){
		// next0 must be set before Awake runs; LateUpdate reads target's children from the first
		// frame.
		target = next0;
	}

	void OnCollisionEnter(Collision col){
		
		if (col.collider.tag == "stopSign") { // Stop sign object 
			PlayerPrefs.SetString ("GameOver", "Crash");
			Application.LoadLevel ("Game Over");
		}
	}

	// Update is called once per frame
	void LateUpdate () {
		// Speed is read from PlayerPrefs every frame, with the truck's own speed where none is stored.
		speed = PlayerPrefs.GetFloat ("speed", speed);
		fwd = transform.TransformDirection (transform.forward);
		// waypoint1 must stay below target.childCount, which OnTriggerEnter keeps by resetting to
		// 0 at the last child.
		temp = target.GetChild(waypoint1).transform;
		

		if (Physics.Raycast (transform.position + Vector3.up * inc, transform.forward, out hit, 5)) {
			// Tags mark other vehicles and obstacles; the four names match specific surfaces that
			// also count as blocking.
			if (hit.collider.tag == "Collider"
			    || hit.collider.tag == "Traffic"
			    || hit.collider.tag == "truck"
			    || hit.collider.tag == "back"
			    || hit.collider.name == "polySurface5"
			    || hit.collider.name == "polySurface26"
			    || hit.collider.name == "polySurface6"
				|| hit.collider.name == "apolySurface27") {

				Debug.Log(hit.collider.gameObject.name);
				// Blocking only raises drag; there is no translation that frame, and the pause
				// flag is not read.
				move (false); // deccelerates the truck

			} else {

				
				if(PlayerPrefs.GetInt ("pausemenu") == 0){
					
					move (true);
					
				}else{
					
					
				}
			}
		}
		
		else {

			if(PlayerPrefs.GetInt ("pausemenu") == 0){

				move (true);

			}else{

				
			}
		} 
	}

	void OnTriggerEnter(Collider col) {
				
		// Paths cycle in three steps: pathCounter 0 to 1 selects next, 1 to 2 selects next1, and 2
		// to 3 selects next0 and resets the counter to 0.
		if (col.GetComponent<Collider>().gameObject == target.GetChild(target.childCount - 1).gameObject){
			
			pathCounter++;

			if(pathCounter == 1){
				
				target = next;
				
			}else if (pathCounter == 2){
				
				target = next1;
				
			}else {
				
				target = next0;
				
				pathCounter = 0;
				
			}
			
			// Starts the new path at its first child.
			waypoint1 = 0;
			
		}else if (col.GetComponent<Collider>().tag != "indi" && col.GetComponent<Collider>().tag != "sign")

		{
			// Any other trigger not tagged "indi" or "sign" advances the index, whether or not it
			// is the current waypoint.
			waypoint1++;
			
		}
		
	}

	void  move(bool move) {
		if (move) {

			rotation = Quaternion.LookRotation (temp.position - transform.position);

			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 5);

			transform.Translate (0, 0, speed * Time.deltaTime);
		} else {
			
			brake = GetComponent<Rigidbody>().mass * 4f;
			
			// Drag of 5 slows the rigidbody's motion; move(true) does not set it back.
			GetComponent<Rigidbody>().drag = 5;
		}
	}
}
