/*
 * Lists the levels on three wrapping pages. Only buttons up to PlayerPrefs "UnlockedLevel" are
 * enabled, and the chosen level is stored as "Level" before "GamePlay" loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

	public GameObject[] Levels;
	public GameObject[] pages;
	public GameObject loading;
	public int pageNo;

	int unlockLevelNum;
	public int levelNum= 1;
	
	void Start () {

		// A missing key reads as 0, so a first run unlocks level 1.
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
		}
		setLevels ();
	
	}

	void setLevels(){
		
		// UnlockedLevel 3 enables buttons 0–2 and hides the first child of each.
		for (int i = 0; i<PlayerPrefs.GetInt("UnlockedLevel"); i++) {
			Levels[i].GetComponent<UnityEngine.UI.Button>().enabled = true;
				Levels[i].transform.GetChild(0).gameObject.SetActive(false);
			
		}
		
	}

	public void LoadLevel(int levelNumber){
		
		// Stored 1-based; GameManager and HudCamera read their arrays at Level-1.
		PlayerPrefs.SetInt ("Level", levelNumber);
		loading.SetActive (true);
		SceneManager.LoadScene ("GamePlay");
	}
	
	public void BackButton()
	{
		SceneManager.LoadScene ("Vehicle Selection");
	}
	
	public void LeftBtn(){
		
		// Page numbers wrap 0 to 2 on the left button and 2 to 0 on the right.
		if( pageNo == 0  ){
			pageNo = 2 ;}
		else {
			pageNo-- ;
		}
		InActiveAll();
		setLevelActive();
		
	}
	
	public void RightBtn(){
		
		if( pageNo == 2  ){
			pageNo = 0 ;}
		else {
			pageNo++ ;
		}
		InActiveAll();
		setLevelActive();
	}
	
	public void InActiveAll(){
		
		for(int i=0;i<3;i++){
			pages[i].SetActive(false);
		}
	}
	
	public void setLevelActive(){
		
		pages [pageNo].SetActive (true);
	}
}
