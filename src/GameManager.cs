/*
 * Lays out a level from PlayerPrefs "Level" (1-based, so arrays are read at Level-1) and
 * "Vehicle", and writes the "Containers" target. LoadContainers switches from forklift play to
 * train play and UnLoadContainers switches back. Each switch toggles the control sets and camera
 * targets and drives the HudCamera on the same object through its isTrain and isForklift flags and
 * camera(). LevelComplete records the result and loads "Game Over".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	public GameObject[] Vehicles;
	public Transform vehicleHolder;
	public Transform[] vehiclePickPoints;
	public Transform[] vehicleDropPoints;
	public Transform stop;
	public Transform[] stopPositions;

	public GameObject Train;
	public Transform[] trainDroppingPoints;
	public GameObject[] Containers;
	public Transform ContainerHolder;
	public Transform[] containersPosition;
	public int[] containerCount;
	public GameObject[] parkingsInTrain;



	public GameObject[] endPoints;
	public Transform[] endPointPositions;
	public Transform endPositionHolder;
	public GameObject[] wayArrows;

	public GameObject[] Controls;
	public GameObject[] helps;
	public GameObject[] barriers;




	void Start(){
		if(PlayerPrefs.GetInt("Level")==1){
			helps[0].SetActive(true);
			StartCoroutine("DeactiveHelp");		
		}

		else{
			// Outside level 1 the guidance arrows on the first three containers are hidden.
			for(int i=0;i<3;i++){
						Containers[i].transform.FindChild("Arrow").gameObject.SetActive(false);
					}
		}
		barriers[PlayerPrefs.GetInt("Level")-1].SetActive(true);
	
		Vehicles [PlayerPrefs.GetInt ("Vehicle")].SetActive (true);

		vehicleHolder.position = vehiclePickPoints [PlayerPrefs.GetInt ("Level") - 1].position;
		vehicleHolder.rotation = vehiclePickPoints [PlayerPrefs.GetInt ("Level") - 1].rotation;

		wayArrows [PlayerPrefs.GetInt ("Level") - 1].SetActive (true);

		ContainerHolder.position = containersPosition [PlayerPrefs.GetInt ("Level") - 1].position;
		ContainerHolder.rotation = containersPosition [PlayerPrefs.GetInt ("Level") - 1].rotation;

		stop.position = stopPositions [PlayerPrefs.GetInt ("Level") - 1].position;
		stop.rotation = stopPositions [PlayerPrefs.GetInt ("Level") - 1].rotation;

		// Per-level container target read by ContainerGetter and by the loops below;
		// parkingsInTrain, Containers and endPoints must hold at least that many entries.
		PlayerPrefs.SetInt ("Containers", containerCount [PlayerPrefs.GetInt ("Level") - 1]);

		Train.transform.parent.position = trainDroppingPoints [PlayerPrefs.GetInt ("Level") - 1].position;
		Train.transform.parent.rotation = trainDroppingPoints [PlayerPrefs.GetInt ("Level") - 1].rotation;
		for(int i=0;i<PlayerPrefs.GetInt ("Containers");i++){
			parkingsInTrain[i].SetActive(true);
		}

		endPositionHolder.position = endPointPositions [PlayerPrefs.GetInt ("Level") - 1].position;
		endPositionHolder.rotation = endPointPositions [PlayerPrefs.GetInt ("Level") - 1].rotation;


		// Accelerometer steering stays off during forklift play and is switched on for the train
		// in LoadContainers.
		RCC_Settings.instance.useAccelerometerForSteering = false;
	}

	public void LoadContainers(){
		RCC_Settings.instance.useAccelerometerForSteering = true;
		if (PlayerPrefs.GetInt ("Level") == 1) {
				
				
				helps[1].SetActive(true);
			Containers[PlayerPrefs.GetInt("Containers")].transform.FindChild("Arrow").gameObject.SetActive(false);

				StartCoroutine("DeactiveHelp");
			}

		// Controls 0–3 belong to forklift play and 4–9 to train play, so the array needs at least
		// ten entries.
		for (int i=0; i<4; i++) {
			
			Controls[i].SetActive(false);
		}
		for (int i=4; i<10; i++) {
			
			Controls[i].SetActive(true);
		}


		Vehicles [PlayerPrefs.GetInt ("Vehicle")].transform.FindChild ("CameraTarget").gameObject.SetActive (false);
		
		// The flags are set before camera() so it reads the train preset tables.
		gameObject.GetComponent<HudCamera>().isForklift = false;
		gameObject.GetComponent<HudCamera>().isTrain = true;
		gameObject.GetComponent<HudCamera>().camera();
	
		Train.transform.FindChild("CameraTarget").gameObject.SetActive(true);
		gameObject.GetComponent<HudCamera>().target = Train.transform.FindChild("CameraTarget").gameObject;

		// Moves the forklift to this level's drop point, away from the loading area.
		Vehicles [PlayerPrefs.GetInt ("Vehicle")].transform.position = vehicleDropPoints [PlayerPrefs.GetInt ("Level") - 1].position;
		Vehicles [PlayerPrefs.GetInt ("Vehicle")].transform.rotation = vehicleDropPoints [PlayerPrefs.GetInt ("Level") - 1].rotation;

	}

	public void UnLoadContainers(){
		RCC_Settings.instance.useAccelerometerForSteering = false;
		if (PlayerPrefs.GetInt ("Level") == 1) {
				
				
				helps[2].SetActive(true);
				StartCoroutine("DeactiveHelp");
			}


		for (int i=0; i<4; i++) {
			
			Controls[i].SetActive(true);
		}
		for (int i=4; i<10; i++) {
			
			Controls[i].SetActive(false);
		}

		// Non-kinematic and unparented, each container stops riding the train and can be lifted
		// again.
		for (int i=0; i<PlayerPrefs.GetInt ("Containers"); i++) {
		
			Containers [i].GetComponent<Rigidbody> ().isKinematic = false;
		
			Containers [i].transform.parent = null;
	
		}

		// Shows one end point per container; ContainerGetter counts arrivals at them.
		for (int k=0; k<PlayerPrefs.GetInt("Containers"); k++) {
			endPoints[k].SetActive(true);

		}

		Vehicles [PlayerPrefs.GetInt ("Vehicle")].transform.FindChild ("CameraTarget").gameObject.SetActive (true);

		Train.transform.FindChild ("CameraTarget").gameObject.SetActive (false);

		gameObject.GetComponent<HudCamera>().target=Vehicles [PlayerPrefs.GetInt ("Vehicle")].transform.FindChild("CameraTarget").gameObject;
		gameObject.GetComponent<HudCamera>().isForklift = true;
		gameObject.GetComponent<HudCamera>().isTrain = false;
		gameObject.GetComponent<HudCamera>().camera();
	}

	public void LevelComplete(){
	
		
	PlayerPrefs.SetString ("GameOver", "LevelComplete");
		SceneManager.LoadScene ("Game Over");

	}

	/// <summary>
	/// Runs in scaled time, so it waits through a pause before hiding all three help panels.
	/// </summary>
	IEnumerator DeactiveHelp()
	{
		
		yield return new WaitForSeconds (5);
		
		for(int i=0;i<3;i++){
			
			helps[i].SetActive(false);
		}
	}
}
