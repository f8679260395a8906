/*
 * Snaps a container into place when its trigger meets a "Parking" slot or an "EndPoint", counting
 * placements in PlayerPrefs "Count". When "Count" reaches the "Containers" target, parking calls
 * GameManager.LoadContainers and resets the count. Reaching the target at end points calls
 * LevelComplete instead. Start resets the count and caches the fork of the selected vehicle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ContainerGetter : MonoBehaviour {

	public GameObject hudCam;
	Transform lifter;

	void Start(){
	

		PlayerPrefs.SetInt ("Count", 0);

		lifter = hudCam.GetComponent<HudCamera>().Forks [PlayerPrefs.GetInt ("Vehicle")].transform;

	}

	void OnTriggerEnter(Collider other){


		if (other.transform.name == "Parking") {

			// Parenting to the slot's parent carries the container along with the train.
			transform.parent = other.transform.parent;

			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
			
			// Kinematic stops physics from moving the container once it is placed.
			transform.GetComponent<Rigidbody>().isKinematic = true;

			lifter.localPosition = new Vector3(lifter.localPosition.x,0.6f,lifter.localPosition.z);

			// Records this container so GameManager.UnLoadContainers can release it later.
			hudCam.GetComponent<GameManager>().Containers[PlayerPrefs.GetInt ("Count")] = gameObject;

			PlayerPrefs.SetInt("Count",PlayerPrefs.GetInt ("Count") + 1);
		
			if(PlayerPrefs.GetInt ("Containers") == PlayerPrefs.GetInt ("Count")){

				hudCam.GetComponent<GameManager>().LoadContainers();
				// The reset lets the end-point branch count deliveries from zero.
				PlayerPrefs.SetInt("Count",0);
			}

			// Disabling the slot prevents a second contact from counting twice.
			other.gameObject.SetActive(false);
		}

			if (other.transform.name == "EndPoint") {
			
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
			
			transform.GetComponent<Rigidbody>().isKinematic = true;
			
			lifter.localPosition = new Vector3(lifter.localPosition.x,0.6f,lifter.localPosition.z);

			PlayerPrefs.SetInt("Count",PlayerPrefs.GetInt ("Count") + 1);

			if(PlayerPrefs.GetInt ("Containers") == PlayerPrefs.GetInt ("Count")){
				hudCam.GetComponent<GameManager>().LevelComplete();

			}

			other.gameObject.SetActive(false);
		}

	}




}
