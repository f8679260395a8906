/*
 * Boards animals onto the train one per call and unloads them again, comparing the boarded `count`
 * with the PlayerPrefs "Level" value. Start resets "AnimalLoaded" to 0 and makes the first
 * BoardAnimals call. Each later BoardAnimals call releases the animal at index "AnimalLoaded"
 * toward its target. Once `count` reaches "Level", it instead closes the doors, starts the
 * engine's "Signals" coroutine and switches the controls. UnLoadAnimals reverses this, releasing
 * an animal toward the next end target per call until `count` is 0, which completes the level.
 */
using UnityEngine;



public class AnimalController : MonoBehaviour {
	public GameObject cameraControl;
	public GameObject engine;
	public GameObject JoyStick;
	public GameObject TrainCollider;
	public GameObject[] controls;
	public GameObject[] Animals;
	public GameObject[] targets;
	public GameObject[] cageDoors;
	public GameObject[] Arrows;
	public GameObject[] cameraTarget;
	public GameObject[] endTarget;

	int count =0;
	/// <summary>
	/// Index into endTarget, advanced once per unloaded animal.
	/// </summary>
	int endCount =0;

void Start(){


		cameraControl.GetComponent<Camera>().farClipPlane = 150;

		PlayerPrefs.SetInt ("AnimalLoaded", 0);
		BoardAnimals ();
	}

	public void BoardAnimals(){



		// When the number boarded equals "Level", loading is finished and the train is prepared to
		// leave.
		if (PlayerPrefs.GetInt ("Level") == count) {
			

			// cageDoors needs at least six entries: 0–2 play the cage animation and 3–5 the door
			// animation.
			for(int i =0;i<3;i++){



				cageDoors[i].transform.GetComponent<Animation> ().Play ("CageDoorClose");
			
			}

			for(int i=3;i<6;i++){
				
				
				
				cageDoors[i].transform.GetComponent<Animation> ().Play ("DoorClose");
				
			}


			engine.GetComponent<waypoints> ().StartCoroutine ("Signals");
			for (int i=0; i<5; i++) {
				controls [i].SetActive (true);
			}
			JoyStick.SetActive (false);
			GameObject.Find("HudCamera").GetComponent<HudCamera>().camera();
			engine.transform.GetChild(2).gameObject.SetActive(true);

			TrainCollider.SetActive(false);
		} 
		
		else {
	
			
			// Re-enabling the waypoint script and making the rigidbody non-kinematic lets the
			// animal walk under physics to its target.
			Animals [PlayerPrefs.GetInt ("AnimalLoaded")].GetComponent<waypoint> ().enabled = true;
			
			Animals [PlayerPrefs.GetInt ("AnimalLoaded")].GetComponent<Rigidbody> ().isKinematic = false;
			
			Animals [PlayerPrefs.GetInt ("AnimalLoaded")].GetComponent<Rigidbody> ().interpolation = RigidbodyInterpolation.Interpolate;
			
			Arrows[PlayerPrefs.GetInt ("AnimalLoaded")].SetActive(true);
			cameraTarget[PlayerPrefs.GetInt ("AnimalLoaded")].SetActive(true);
			
			targets [PlayerPrefs.GetInt ("AnimalLoaded")].SetActive (true);


			count += 1;


			// On level 10 the ninth boarding makes count 10, so the next call takes the departure
			// branch.
			if(count==9 && PlayerPrefs.GetInt("Level")==10){
				count += 1;
				

			}

				
		}
	
	}

	public void UnLoadAnimals(){

		// count 0 means every boarded animal is off, so the level ends through the "Game Over"
		// scene.
		if (count == 0) {


			PlayerPrefs.SetString ("GameOver", "LevelComplete");
			Application.LoadLevel ("Game Over");

		} else {
			print (count);
							
				
			Animals [PlayerPrefs.GetInt ("AnimalLoaded")].GetComponent<waypoint> ().enabled = true;
		
			// Reparenting under the "Animals" object detaches the animal from the train before it
			// moves.
			Animals [PlayerPrefs.GetInt ("AnimalLoaded")].transform.parent = GameObject.Find ("Animals").transform;
		
			Animals [PlayerPrefs.GetInt ("AnimalLoaded")].GetComponent<Rigidbody> ().isKinematic = false;
		
			Animals [PlayerPrefs.GetInt ("AnimalLoaded")].GetComponent<Rigidbody> ().interpolation = RigidbodyInterpolation.Interpolate;
		
			Animals [PlayerPrefs.GetInt ("AnimalLoaded")].GetComponent<BoxCollider> ().enabled = true;
			cameraTarget[PlayerPrefs.GetInt ("AnimalLoaded")].SetActive(true);
			Arrows[PlayerPrefs.GetInt ("AnimalLoaded")].SetActive(true);

			endTarget[endCount].SetActive(true);



			for(int i =0;i<3;i++){
				


				cageDoors[i].transform.GetComponent<Animation> ().Play ("CageDoor");
			
			}
			
			for(int i=3;i<6;i++){
				
				
				
				cageDoors[i].transform.GetComponent<Animation> ().Play ("DoorOpen");
				
			}


			count -= 1;

			// Mirrors the level-10 skip: count goes 10 to 9 to 8 in one call.
			if(count==9){
				count -= 1;
				
			
			}
			endCount++;
		}


	}

	/// <summary>
	/// Hides the five button controls and shows the joystick, undoing the control switch made on
	/// departure.
	/// </summary>
	public void ControlsActivation(){
		for (int i=0; i<5; i++) {
			
			controls[i].SetActive(false);
		}
		JoyStick.SetActive (true);
	}

}
