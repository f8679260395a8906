/*
 * Runs the gameplay HUD each frame. It counts down the level time, moves the train speed toward
 * the throttle slider, applies the handbrake, steers, and raises or lowers the selected vehicle's
 * fork. The UI button handlers only set flags that Update reads. Pause, Home, Restart and Resume
 * manage Time.timeScale. camera() steps through five train or forklift camera presets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HudCamera : MonoBehaviour {
	public Slider throttle = null;
	bool IsThrottleTouched;
	float throttlevalue;
	float currentSpeedValue = 1f;
	public GameObject[] Engines;


	bool handBrakePressed;
	bool hornReady = true;

	bool rightBtn;
	bool leftBtn; 

	bool upBtn;
	bool downBtn;

	public GameObject horn;
	public GameObject pauseMenu;
	public GameObject loading;

	public Text speedText;
	public Text time;
	public Button brake;

	float Speed;
	public Sprite pressedBrake;
	float mytime; 

	public GameObject mainCamera;
	public GameObject[] Forks;

	[HideInInspector]
	public SmoothFollowCSharp cameraScript;
	public GameObject target;

	/// <summary>
	/// Starts at 1, so the first camera() call uses preset 1, not 0.
	/// </summary>
	int cameraPosition = 1;
	bool isPause;
	public float[] distance;
	public float[] forkliftDistance;
	public float[] height;
	public float[] forkliftHeight;
	public float[] rotation;
	public float[] forkliftRotation;
	public float[] LevelTime;
	public bool isTrain;
	public bool isForklift;

	void Awake(){
	
		print (PlayerPrefs.GetInt("Vehicle"));
		// Awake sets the timer before the first Update; LevelTime is read at Level-1.
		mytime = LevelTime [PlayerPrefs.GetInt("Level") - 1];
	}
	void Start(){
	
		cameraScript = (SmoothFollowCSharp)mainCamera.GetComponent("SmoothFollowCSharp");
		// The camera target is the "CameraTarget" child of the fork's parent.
		target = Forks [PlayerPrefs.GetInt ("Vehicle")].transform.parent.FindChild ("CameraTarget").gameObject;

	}

	void Update() {

		throttlevalue = throttle.value;

		speedText.GetComponent<Text>().text = System.Convert.ToString((int)Speed) + " mph";


		time.GetComponent<Text>().text = (int)mytime + " sec";

		// The cast truncates, so 0.7 seconds left already reads as 0 and ends the level as
		// "TimeUp".
		if ((int)mytime <= 0) {

			PlayerPrefs.SetString ("GameOver", "TimeUp");
			Application.LoadLevel("Game Over");

		}
		if (!isPause) {

			mytime -= Time.deltaTime;
				
				// After OnThrottleUp, speed moves 0.01 per frame toward the slider and then
				// jitters around it. For slider 0.5, Speed 0.50 goes to 0.51 and back to 0.50.
				if ( IsThrottleTouched ) {
				if ( throttlevalue >= currentSpeedValue) {
					
					Speed += 0.01f;
					
					currentSpeedValue = Speed;
					// Engines needs four entries: index 0 carries waypoints and the other three
					// waypoints2.
					Engines[0].GetComponent<waypoints>().speed = Speed;
					Engines[1].GetComponent<waypoints2>().speed = Speed;
					Engines[2].GetComponent<waypoints2>().speed = Speed;
					Engines[3].GetComponent<waypoints2>().speed = Speed;

					Engines[0].GetComponent<AudioSource>().pitch += 0.0005f;
				} 
				else if ( throttlevalue <= currentSpeedValue ) {
					Speed -= 0.01f;
					
					currentSpeedValue = Speed;
					Engines[0].GetComponent<waypoints>().speed = Speed;
					Engines[1].GetComponent<waypoints2>().speed = Speed;
					Engines[2].GetComponent<waypoints2>().speed = Speed;
					Engines[3].GetComponent<waypoints2>().speed = Speed;

					Engines[0].GetComponent<AudioSource>().pitch -= 0.0005f;

				}
				

				
			}
			// Zeroes the slider and sheds 0.07 per frame while speed is positive, so 0.05 becomes
			// -0.02.
			if (handBrakePressed && Speed > 0) {
				
				throttle.value = 0;
				brake.image.overrideSprite = pressedBrake;
				Speed -= 0.07f;
				
				Engines[0].GetComponent<waypoints>().speed = Speed;
				Engines[1].GetComponent<waypoints2>().speed = Speed;
				Engines[2].GetComponent<waypoints2>().speed = Speed;
				Engines[3].GetComponent<waypoints2>().speed = Speed;

				currentSpeedValue = Speed;
				Engines[0].GetComponent<AudioSource>().pitch -= 0.0015f;

				}


		}

		//Right And Left

	if (rightBtn) {

			// Steering runs outside the pause check and moves directionX in steps of 0.01, held
			// near ±0.1.
			if (Engines [0].GetComponent<waypoints> ().directionX < 0.1f) {
			
			Engines [0].GetComponent<waypoints> ().directionX += 0.01f;	
			}
		}
		if (leftBtn) {
			if (Engines [0].GetComponent<waypoints> ().directionX > -0.1f) {
				
				Engines [0].GetComponent<waypoints> ().directionX -= 0.01f;	
			}
		}

		// With neither button held, steering snaps straight.
		if (!rightBtn && !leftBtn) {
		
			Engines[0].GetComponent<waypoints>().directionX = 0;
		}



		//UP AND DOWN

		if (upBtn) {

			// The fork moves 1 unit per second in its own space, between local heights -0.8 and
			// 0.7.
			if (Forks [PlayerPrefs.GetInt ("Vehicle")].transform.localPosition.y < 0.7f) {

				Forks [PlayerPrefs.GetInt ("Vehicle")].transform.Translate (0, 1f * Time.deltaTime, 0);
			}
		}

		if (downBtn) {

			if (Forks [PlayerPrefs.GetInt ("Vehicle")].transform.localPosition.y > -.8f) {
				Forks [PlayerPrefs.GetInt ("Vehicle")].transform.Translate (0, -1f * Time.deltaTime, 0);
			}
		}
		// Saved every frame so the Game Over scene can show the seconds left.
		PlayerPrefs.SetInt ("Time", (int)mytime);


	}

	public void OnThrottleUp() {
		IsThrottleTouched = true;

	}
	
	public void HandBreakPressed() {

		handBrakePressed = true;
		brake.image.overrideSprite = pressedBrake;


	}

	public void HandBreakReleased() {
		
		handBrakePressed = false;
		brake.image.overrideSprite = null;
		
	}

	public void RightBtnPressed(){
		rightBtn = true;

	}

	public void RightBtnReleased(){
		rightBtn = false;
	}

	public void LeftBtnPressed(){

		leftBtn = true;
	}

	public void LeftBtnReleased(){

		leftBtn = false;
	}

	public void UpBtnPressed(){
		upBtn = true;
	}
	
	public void UpBtnReleased(){
		
		upBtn = false;
	}
	
	public void DownBtnPressed(){
		
		downBtn = true;
	}
	
	public void DownBtnReleased(){
		
		downBtn = false;
	}

	public void Horn(){
	// Delay re-arms the horn after 8 seconds of scaled time.
	if (hornReady) {
			horn.GetComponent<AudioSource> ().Play ();
			hornReady = false;
			StartCoroutine ("Delay");
		}

	}

	public void Pause(){
		
		Ads.instance.ShowUnityAd();


		// A zero timeScale also freezes deltaTime-driven movement and coroutines until Resume.
		Time.timeScale = 0.0f;
		isPause = true;
		pauseMenu.SetActive (true);
	}

	public void Home(){

		// Time.timeScale survives scene loads, so it is restored before leaving a paused game.
		Time.timeScale = 1;
		loading.SetActive (true);
		Application.LoadLevel ("Main Menu");
	}

	public void Restart(){
		
		Time.timeScale = 1;
		loading.SetActive (true);
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Resume(){

		Time.timeScale = 1;
		isPause = false;
		pauseMenu.SetActive (false);
	}
	/// <summary>
	/// Applies the preset at cameraPosition, then advances it with a wrap from 4 back to 0; the
	/// preset arrays need five entries each.
	/// </summary>
	public void camera(){

		if (isTrain) {
			target.transform.localRotation = Quaternion.Euler (0, rotation [cameraPosition], 0);
			cameraScript.distance = distance [cameraPosition];
			cameraScript.height = height [cameraPosition];

			cameraPosition++;
			if (cameraPosition == 5) {
				cameraPosition = 0;
			}
		}

		if (isForklift) {

			target.transform.localRotation = Quaternion.Euler (0, forkliftRotation [cameraPosition], 0);
			cameraScript.distance = forkliftDistance [cameraPosition];
			cameraScript.height = forkliftHeight [cameraPosition];

			cameraPosition++;
			if (cameraPosition == 5) {
				cameraPosition = 0;
			}
		}
		}

		IEnumerator Delay(){
			yield return new WaitForSeconds (8);
			hornReady =true;
		}


	}
