/*
 * Shows the result panel chosen by the PlayerPrefs "GameOver" string that gameplay scripts set
 * before loading this scene. A win unlocks the next level up to 10, adds 100 to "TotalEarning" and
 * offers the rating dialog until it has been accepted. The buttons load the menu, level-selection
 * and gameplay scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

	public GameObject crash;
	public GameObject timeUp;
	public GameObject levelComplete;
	public GameObject nextButton;
	public GameObject loading;
	public Text earningTxt;
	public Text timeTxt;
	public GameObject RateUsDialogue;
	public AudioClip crashSound;

	void Start(){

		if (PlayerPrefs.GetString ("GameOver") == "TimeUp") {

			// Time-up and crash both show zero earnings and play the crash sound.
			Ads.instance.ShowUnityAd();

			earningTxt.text = "0";
			timeTxt.text = "0sec";

			Camera.main.GetComponent<AudioSource> ().PlayOneShot (crashSound);
			timeUp.SetActive (true);
		}

		if (PlayerPrefs.GetString ("GameOver") == "Crash") {

			Ads.instance.ShowUnityAd();

			earningTxt.text = "0";
			timeTxt.text = "0sec";
			
			Camera.main.GetComponent<AudioSource> ().PlayOneShot (crashSound);
			
			crash.SetActive (true);
		}

		if (PlayerPrefs.GetString ("GameOver") == "LevelComplete") {

			Ads.instance.ShowAdmobInterstitialAd();


			// Unlocks only when playing the highest unlocked level: UnlockedLevel 3 on level 3
			// becomes 4, replaying level 2 changes nothing, and it stays capped at 10.
			if(PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt ("Level") && PlayerPrefs.GetInt("UnlockedLevel") < 10){

				PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt ("UnlockedLevel") +1);

			}
				
			
			levelComplete.SetActive (true);
			// "Time" holds the seconds left, written every frame by HudCamera.
			timeTxt.text = PlayerPrefs.GetInt("Time") + "sec";
			earningTxt.text = "100";

			PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning") + 100);

			// A missing key reads as 0, so the dialog appears until the Yes button stores 1.
			if(PlayerPrefs.GetInt("RateUs") == 0){
								RateUsDialogue.SetActive (true);
						}


		}
	}

	public void Menu(){
		Ads.instance.ShowAdmobInterstitialAd();
		
		
		loading.SetActive (true);
		SceneManager.LoadScene ("Main Menu");
	}

	public void Next(){

		loading.SetActive (true);
		SceneManager.LoadScene ("Level Selection");
	}

	public void Restart(){
		
		loading.SetActive (true);
		SceneManager.LoadScene ("GamePlay");
	}
//RateUsDialogue BUTTONS FUNCTIONS
public void rateUsDialogueYesBtn() {
		
		PlayerPrefs.SetInt ("RateUs", 1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.trainapp");
		RateUsDialogue.SetActive(false);
		
	}
	/// <summary>
	/// Declining stores nothing, so the dialog returns on the next win.
	/// </summary>
	public void rateUsDialogueNoBtn() {
		RateUsDialogue.SetActive(false);
	}






}
