/*
 * Sets a 20-second screen sleep timeout, waits three seconds, then loads the "Main Menu" scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class splash : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Started by name, so the string must match the Delay method exactly.
		StartCoroutine ("Delay");	
		Screen.sleepTimeout = 20;
	}
	
	IEnumerator Delay(){
		yield return new WaitForSeconds (3);
		SceneManager.LoadScene ("Main Menu");	
	}
}
