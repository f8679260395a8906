/*
 * Walks the menus from the splash: main menu sound, store link and exit dialog, the vehicle shop,
 * the paged level selection and the game over screen. GameOver writes the prefs that scene reads
 * and loads it directly, so payment, unlocking and the rating prompt are checked without playing a
 * level. Earnings live in the TotalEarning pref, which tests set before the shop and read
 * afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Run
{
	[Fact]
	public void SplashOpensTheMainMenuAfterThreeSeconds()
	{
		// The splash switches to the main menu between 2.9 and 3.1 seconds.
		Do("wait 2.9");
		Assert.Equal("Splash", Scene);
		Do("wait 0.2");
		Assert.Equal("Main Menu", Scene);
	}

	[Fact]
	public void MainMenuTogglesSoundOpensTheStoreAsksBeforeQuittingAndPlays()
	{
		Do("wait 3.1");
		Assert.Contains("ad: AdMob banner", Said());
		// SoundOn mutes the listener and swaps in SoundOff; that state survives a trip to Vehicle
		// Selection and back.
		Do("tap SoundOn");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Active("SoundOff") && !Active("SoundOn"));
		Do("tap MoreApps");
		Assert.Contains("url: https://play.google.com/store", Said());

		// Taken before Play because it is checked after the scene has changed.
		GameObject loading = Get<MainMenu>("MainMenu").loading;
		Do("tap Play");
		Assert.True(loading.activeSelf);
		Assert.Equal("Vehicle Selection", Scene);
		Do("tap BackBtn");
		Assert.True(Active("SoundOff") && !Active("SoundOn"));
		Do("tap SoundOff");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Active("SoundOn") && !Active("SoundOff"));

		// No closes the exit dialog; Yes prints quit and sets Engine.quit.
		Do("tap Exit", "tap exitNoButton");
		Assert.False(Active("ExitDialog"));
		Do("tap Exit", "tap exitYesButton");
		Assert.Contains("quit", Said());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void VehicleShopBrowsesAndSellsTheSecondVehicleOnlyForEnoughEarnings()
	{
		// With 300 earned, the second vehicle at 500 cannot be bought: the insufficient cash
		// dialog shows and earnings stay 300.
		PlayerPrefs.SetInt("TotalEarning", 300);
		Do("wait 3.1", "tap Play");
		Assert.Equal("300", Get<Text>("Earnings").text);
		Do("tap RightBtn");
		Assert.True(Active("Vehicle2") && Active("Specifications2") && !Active("Vehicle1"));
		Assert.Equal("500", Get<Text>("Price").text);
		Assert.True(Active("BuyBtn") && !Active("NextBtn"));
		// Right wraps from Vehicle2 back to Vehicle1, priced 0, which shows NextBtn.
		Do("tap RightBtn");
		Assert.True(Active("Vehicle1") && Active("NextBtn") && !Active("BuyBtn"));
		Assert.Equal("0", Get<Text>("Price").text);

		Do("tap LeftBtn", "tap BuyBtn", "tap BuyYesBtn");
		Assert.True(Active("InsufficientCashDialog"));
		Assert.Equal(300, PlayerPrefs.GetInt("TotalEarning"));
		Do("tap OkBtn", "tap BuyBtn", "tap BuyNoBtn");
		Assert.False(Active("InsufficientCashDialog") || Active("BuyDialog"));

		// With 800, buying leaves 300, stores Vehicle2 as 1 and Vehicle as 1, and the bought
		// vehicle then shows NextBtn.
		PlayerPrefs.SetInt("TotalEarning", 800);
		Do("tap BackBtn", "tap Play", "tap RightBtn", "tap BuyBtn", "tap BuyYesBtn");
		Assert.Equal("300", Get<Text>("Earnings").text);
		Assert.Equal(300, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
		Do("tap LeftBtn", "tap LeftBtn");
		Assert.True(Active("NextBtn") && !Active("BuyBtn"));
		Do("tap NextBtn");
		Assert.Equal("Level Selection", Scene);
	}

	[Fact]
	public void LevelSelectionOpensOnlyUnlockedLevels()
	{
		// With UnlockedLevel 1 only Level1 is enabled and without its lock.
		Do("wait 3.1", "tap Play", "tap NextBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.True(Get<Button>("Level1").enabled);
		Assert.False(Active("Level1/Lock"));
		Assert.False(Get<Button>("Level2").enabled);
		Assert.True(Active("Level2/Lock"));

		// Pages wrap: Left from Page1 shows Page3, and two Rights from there reach Page2.
		Do("tap LeftBtn");
		Assert.True(Active("Page3") && !Active("Page1"));
		Do("tap RightBtn", "tap RightBtn");
		Assert.True(Active("Page2") && !Active("Page3"));
		// Tapping locked Level2 stays in Level Selection, while Level1 starts GamePlay and stores
		// Level 1.
		Do("tap LeftBtn", "tap Level2");
		Assert.Equal("Level Selection", Scene);
		Do("tap BackButton");
		Assert.Equal("Vehicle Selection", Scene);
		Do("tap NextBtn", "tap Level1");
		Assert.Equal("GamePlay", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
	}

	/// <summary>
	/// Stores the outcome, level, unlocked level and a time of 42, loads Game Over, then waits 0.02
	/// seconds before the caller checks it.
	/// </summary>
	static void GameOver(string outcome, int level, int unlocked)
	{
		PlayerPrefs.SetString("GameOver", outcome);
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("UnlockedLevel", unlocked);
		PlayerPrefs.SetInt("Time", 42);
		SceneManager.LoadScene("Game Over");
		Do("wait 0.02");
	}

	[Fact]
	public void LevelCompletePaysUnlocksTheNextLevelAndAsksForARatingUntilGiven()
	{
		// Completing level 3 with 3 unlocked shows 42sec, pays 100 and unlocks 4.
		GameOver("LevelComplete", 3, 3);
		Assert.True(Active("LevelComplete") && !Active("Crash"));
		Assert.Equal("42sec", Get<Text>("Time").text);
		Assert.Equal("100", Get<Text>("Earning").text);
		Assert.Equal(100, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
		Do("tap No");
		Assert.False(Active("RateUs"));

		// Replaying level 2 pays another 100, for 200, but leaves 4 unlocked; Yes opens the store
		// page.
		GameOver("LevelComplete", 2, 4);
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(200, PlayerPrefs.GetInt("TotalEarning"));
		Do("tap Yes");
		Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.trainapp", Said());
		Assert.False(Active("RateUs"));

		// Level 10 stays at 10 unlocked, and with the rating given no RateUs shows.
		GameOver("LevelComplete", 10, 10);
		Assert.Equal(10, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.False(Active("RateUs"));
	}

	[Fact]
	public void CrashAndTimeUpPayNothingAndTheButtonsLeave()
	{
		// Both failures show their own panel, pay 0, show 0sec despite the stored 42 and play the
		// crash sound.
		foreach (var outcome in new[] { "Crash", "TimeUp" })
		{
			Said();
			GameOver(outcome, 1, 1);
			Assert.True(Active(outcome) && !Active("LevelComplete"));
			Assert.Equal("0", Get<Text>("Earning").text);
			Assert.Equal("0sec", Get<Text>("Time").text);
			Assert.Contains("sound: crash", Said());
			Assert.Equal(0, PlayerPrefs.GetInt("TotalEarning"));
		}
		// Menu, Next and Restart lead to Main Menu, Level Selection and GamePlay.
		Do("tap Menu");
		Assert.Equal("Main Menu", Scene);
		GameOver("Crash", 1, 1);
		Do("tap Next");
		Assert.Equal("Level Selection", Scene);
		GameOver("Crash", 1, 1);
		Do("tap Restart");
		Assert.Equal("GamePlay", Scene);
	}
}
