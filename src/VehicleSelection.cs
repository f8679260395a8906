/*
 * Runs a two-vehicle selection screen. Left and right buttons cycle vehicleNo between 0 and 1.
 * Each move shows that vehicle's model, specifications and price, and shows the next button if the
 * vehicle is owned or the buy button if not. Buying spends the saved TotalEarning and flags
 * ownership. Whenever a vehicle becomes usable, its index is written to the Vehicle key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {

	public GameObject[] vehicles;
	int vehicleNo;

	public int[] vehiclesPrice;
	public GameObject[] Specifications;
	public Text totalEarning;
	public Text Price;

	public GameObject buyDialog;
	public GameObject insufficientCashDialog;


	public GameObject nextButton;
	public GameObject buyButton;

	void Start ()
	{
        Ads.instance.ShowAdmobInterstitialAd();
        totalEarning.text = PlayerPrefs.GetInt("TotalEarning") + "";
		// Vehicle 0 is marked owned and the selection is reset to it whenever this screen starts.
		PlayerPrefs.SetInt("Vehicle1",1);
		PlayerPrefs.SetInt("Vehicle", 0);

	}

	public void CheckVehicleUnlock()
	{
		// Vehicle 0 has no locked branch because Start always marks it owned.
		if(vehicleNo == 0 && PlayerPrefs.GetInt("Vehicle1") == 1)
		{
			nextButton.SetActive (true);
			buyButton.SetActive (false);
			PlayerPrefs.SetInt ("Vehicle", 0);
		}

		if(vehicleNo == 1 && PlayerPrefs.GetInt("Vehicle2") == 1)
		{
			nextButton.SetActive (true);
			buyButton.SetActive (false);
			PlayerPrefs.SetInt ("Vehicle", 1);
		}
		else if(vehicleNo == 1 && PlayerPrefs.GetInt("Vehicle2") != 1)
		{
			nextButton.SetActive (false);
			buyButton.SetActive (true);
		}
	}

	public void SetVehicle()
	{
		if (vehicleNo == 0) 
		{
			nextButton.SetActive (true);
			buyButton.SetActive (false);
			PlayerPrefs.SetInt ("Vehicle", 0);
		} 
		// Equal earnings are enough: with 600 saved and a price of 600, the purchase goes through
		// and leaves 0.
		if (vehicleNo == 1 && PlayerPrefs.GetInt ("TotalEarning") >= vehiclesPrice [1])
		{
			buyButton.SetActive (false);
			nextButton.SetActive (true);
			// The price is subtracted and saved back before the label refreshes, so the displayed
			// total matches the stored one.
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - vehiclesPrice [1]);
			totalEarning.text = PlayerPrefs.GetInt ("TotalEarning") + "";
			PlayerPrefs.SetInt ("Vehicle2", 1);
			PlayerPrefs.SetInt ("Vehicle", 1);
		}
		else if(vehicleNo == 1 && PlayerPrefs.GetInt("TotalEarning") < vehiclesPrice[1])
		{
			buyButton.SetActive (true);
			nextButton.SetActive (false);
			insufficientCashDialog.SetActive (true);
		}
	}

	public void NextBtn() 
	{
		SceneManager.LoadScene ("Level Selection");
	}

	public void BuyBtn()
	{
		buyDialog.SetActive (true);
	}

	public void BuyYesBtn()
	{
		buyDialog.SetActive (false);
		SetVehicle ();
	}

	public void BuyNoBtn ()
	{
		buyDialog.SetActive (false);
	}

	public void OkBtn()
	{
		insufficientCashDialog.SetActive (false);
	}

	public void BackBtn()
	{
		SceneManager.LoadScene ("Main Menu");
	}

	/// <summary>
	/// With two vehicles, stepping left from 0 wraps to 1.
	/// </summary>
	public void LeftBtn()
	{
		if (vehicleNo == 0) 
		{
			vehicleNo = 1;
		} 
		else 
		{
			vehicleNo -= 1;
		}
		// Order matters: hide everything, show the current vehicle, then fix the buttons for its
		// ownership state.
		InActiveAll();
		setVehicleActive();
		CheckVehicleUnlock();
	}

	public void RightBtn()
	{
		if (vehicleNo == 1) 
		{
			vehicleNo = 0;
		} 
		else 
		{
			vehicleNo += 1;
		}
		InActiveAll();
		setVehicleActive();
		CheckVehicleUnlock();
	}

	public void InActiveAll()
	{
		// Fixed at two, so vehicles and Specifications each need at least two elements.
		for (int i = 0; i < 2; i++) 
		{
			vehicles [i].SetActive (false);
			Specifications [i].SetActive (false);
		}
	}

	public void setVehicleActive()
	{
		vehicles [vehicleNo].SetActive (true);
		Specifications [vehicleNo].SetActive (true);
		// vehiclesPrice is indexed by vehicleNo, so its entries must line up with the vehicles
		// array.
		Price.text = vehiclesPrice [vehicleNo] + "";
	}

}
