/*
 * Main menu: shows a banner ad on Awake, keeps the two volume icons in step with
 * AudioListener.volume, and opens the exit dialog. The other buttons load "Vehicle Selection" or
 * open the store page.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	public GameObject loading;
	public GameObject playButton;
	public GameObject moreappsButton;

	RaycastHit hit;
	Ray myRay;

	public GameObject volumeOn;
	public GameObject volumeOff;
	public GameObject exitDialog;

	void Awake(){
	
			Ads.instance.ShowAdmobBannerAd();
		}
	void Start () {
	
		// Only volumes of exactly 0 or 1 update the icons; any other value keeps the scene's
		// default visibility.
		if (AudioListener.volume == 0) {
		
			volumeOn.SetActive(false);
			volumeOff.SetActive(true);
		}
		if (AudioListener.volume == 1) {
			
			volumeOn.SetActive(true);
			volumeOff.SetActive(false);
		}

	}

	public void Play(){

		loading.SetActive (true);
		Application.LoadLevel ("Vehicle Selection");
	}
	
	public void MoreApps(){

		Application.OpenURL ("https://play.google.com/store");
	}

	public void FaceBook(){

	}

	public void Exit(){
	
		exitDialog.SetActive (true);
	}

	public void exitYesButton() {
		Application.Quit();
	}
	public void exitNoButton() {
		exitDialog.SetActive(false);
	}

	/// <summary>
	/// SoundOn mutes and shows volumeOff; SoundOff restores full volume.
	/// </summary>
	public void SoundOn(){
		AudioListener.volume = 0;
	
		volumeOn.SetActive(false);
		volumeOff.SetActive(true);
	}

	public void SoundOff(){
		AudioListener.volume = 1;
	
		volumeOn.SetActive(true);
		volumeOff.SetActive(false);
	}

	




}
