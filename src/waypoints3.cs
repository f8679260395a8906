/*
 * Moves a truck in FixedUpdate through the children of one of three path parents, with the same
 * path cycle as the other waypoint trucks. Each step it reads the shared speed, aims at the
 * current child, and steers toward it unless a five-unit ray ahead hits a blocking tag or named
 * surface, in which case the rigidbody's drag is raised instead. Reaching the last child of the
 * current path switches to the next path, and other triggers move to the next child.
 */
using UnityEngine;

public class waypoints3 : MonoBehaviour {
	
	private int pathCounter = 0;
	public int waypoint3 = 0;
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
		// next0 must be assigned before Awake, since FixedUpdate reads target's children on its
		// first step.
		target = next0;
	}
	
	
	// Update is called once per frame
	void FixedUpdate () {
		// Speed is shared through PlayerPrefs, with the truck's own speed where none is stored.
		speed = PlayerPrefs.GetFloat ("speed", speed);
		fwd = transform.TransformDirection (transform.forward);
		// waypoint3 must stay below target.childCount; OnTriggerEnter resets it to 0 when the last
		// child is reached.
		temp = target.GetChild(waypoint3).transform;
		
		
		
		if (Physics.Raycast (transform.position + Vector3.up * inc, transform.forward, out hit, 5)) {
			if (hit.collider.tag == "Collider"
			    || hit.collider.tag == "Traffic"
			    || hit.collider.tag == "truck"
			    || hit.collider.tag == "back"
			    || hit.collider.name == "polySurface5"
			    || hit.collider.name == "polySurface26"
			    || hit.collider.name == "polySurface6"
			    || hit.collider.name == "apolySurface27") {
				
				Debug.Log(hit.collider.gameObject.name);
				// Blocking skips translation for this step and does not read the pause flag.
				move (false); // deccelerates the truck
				
			} else {
				
				
				if (PlayerPrefs.GetInt ("pausemenu") == 0) {
					move (true);
				} else {
					
					
				}
			}
		
		} else {
			
			if (PlayerPrefs.GetInt ("pausemenu") == 0) {
				
				move (true);
				
			}else{
				
				
			}
		} 
	}
	
	void OnTriggerEnter(Collider col) {
		
		if (col.GetComponent<Collider>().gameObject == target.GetChild(target.childCount - 1).gameObject){
			
			
			
			pathCounter++;
			
			if(pathCounter == 1){
				
				// Cycle: the first end-of-path hit selects next, the second next1, the third
				// returns to next0 with pathCounter back at 0.
				target = next;
				
			}else if (pathCounter == 2){
				
				target = next1;
				
			}else {
				
				target = next0;
				
				pathCounter = 0;
				
			}
			
			waypoint3 = 0;
			
		}else if (col.GetComponent<Collider>().tag != "indi" &&
		          col.GetComponent<Collider>().tag != "sign" &&
		          col.GetComponent<Collider>().tag != "stopSign")
		{
			waypoint3++;
			
		}
		
	}
	
	void  move(bool move) {
		if (move) {
			
			rotation = Quaternion.LookRotation (temp.position - transform.position);
			
			// Inside FixedUpdate, Time.deltaTime returns the fixed step length, so turning and
			// movement follow the physics rate.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 5);
			
			transform.Translate (0, 0, speed * Time.deltaTime);
		} else {
			
			brake = GetComponent<Rigidbody>().mass * 4f;
			
			// Drag of 5 slows the rigidbody and stays at that value after blocking ends.
			GetComponent<Rigidbody>().drag = 5;
		}
	}
}
