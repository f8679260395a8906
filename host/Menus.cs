// The menu scenes and Game Over, built as the scene files would hold them: each object that the
// scripts' fields and look-ups need, with its buttons tied to the handlers they call.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	static void Splash()
	{
		// The splash scene is a single object holding the splash script.
		Obj("Splash").AddComponent<splash>();
	}

	static void MainMenuScene()
	{
		MainMenu m = Obj("MainMenu").AddComponent<MainMenu>();
		// Loading and the exit dialog start hidden, and the dialog's Yes and No buttons are its
		// children, so they can be found and tapped only once it is shown.
		m.loading = Obj("Loading", active: false);
		m.playButton = Tap("Play", m.Play);
		m.moreappsButton = Tap("MoreApps", m.MoreApps);
		Tap("FaceBook", m.FaceBook);
		Tap("Exit", m.Exit);
		// SoundOn starts shown and SoundOff hidden, so only one of the pair shows at first.
		m.volumeOn = Tap("SoundOn", m.SoundOn);
		m.volumeOff = Tap("SoundOff", m.SoundOff, active: false);
		m.exitDialog = Obj("ExitDialog", active: false);
		Tap("exitYesButton", m.exitYesButton, m.exitDialog);
		Tap("exitNoButton", m.exitNoButton, m.exitDialog);
	}

	static void VehicleSelectionScene()
	{
		VehicleSelection v = Obj("VehicleSelection").AddComponent<VehicleSelection>();
		// Vehicle 1 and its specifications start shown. Prices follow the same order: the first
		// vehicle costs 0 and the second 500.
		v.vehicles = new[] { Obj("Vehicle1"), Obj("Vehicle2", active: false) };
		v.Specifications = new[] { Obj("Specifications1"), Obj("Specifications2", active: false) };
		v.vehiclesPrice = new[] { 0, 500 };
		v.totalEarning = Label("Earnings");
		v.Price = Label("Price");
		v.Price.text = "0";
		v.buyDialog = Obj("BuyDialog", active: false);
		Tap("BuyYesBtn", v.BuyYesBtn, v.buyDialog);
		Tap("BuyNoBtn", v.BuyNoBtn, v.buyDialog);
		v.insufficientCashDialog = Obj("InsufficientCashDialog", active: false);
		Tap("OkBtn", v.OkBtn, v.insufficientCashDialog);
		v.nextButton = Tap("NextBtn", v.NextBtn);
		// The Buy button starts hidden while Next shows.
		v.buyButton = Tap("BuyBtn", v.BuyBtn, active: false);
		Tap("LeftBtn", v.LeftBtn);
		Tap("RightBtn", v.RightBtn);
		Tap("BackBtn", v.BackBtn);
	}

	static void LevelSelectionScene()
	{
		LevelSelection l = Obj("LevelSelection").AddComponent<LevelSelection>();
		l.pages = new[] { Obj("Page1"), Obj("Page2", active: false), Obj("Page3", active: false) };
		l.Levels = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			int level = i + 1;
			// The level number is copied on each pass so that each button's handler loads its own
			// level. i / 4 puts levels 1 to 4 on Page1, 5 to 8 on Page2 and 9 to 10 on Page3; for
			// example, i = 9 gives page 2.
			l.Levels[i] = Tap("Level" + level, () => l.LoadLevel(level), l.pages[i / 4]);
			// Each level's Button starts disabled, so a tap on it is refused until it is enabled.
			// Each level also carries a Lock child.
			l.Levels[i].AddComponent<Button>().enabled = false;
			Obj("Lock", l.Levels[i]);
		}
		l.loading = Obj("Loading", active: false);
		Tap("LeftBtn", l.LeftBtn);
		Tap("RightBtn", l.RightBtn);
		Tap("BackButton", l.BackButton);
	}

	static void GameOverScene()
	{
		// Game Over has its own main camera, tagged for look-ups, with an audio source.
		GameObject camera = Obj("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		GameOver g = Obj("GameOver").AddComponent<GameOver>();
		// The three result panels all start hidden.
		g.crash = Obj("Crash", active: false);
		g.timeUp = Obj("TimeUp", active: false);
		g.levelComplete = Obj("LevelComplete", active: false);
		g.loading = Obj("Loading", active: false);
		g.earningTxt = Label("Earning");
		g.timeTxt = Label("Time");
		// The crash clip is made in code with only a name.
		g.crashSound = new AudioClip { name = "crash" };
		g.RateUsDialogue = Obj("RateUs", active: false);
		Tap("Yes", g.rateUsDialogueYesBtn, g.RateUsDialogue);
		Tap("No", g.rateUsDialogueNoBtn, g.RateUsDialogue);
		Tap("Menu", g.Menu);
		g.nextButton = Tap("Next", g.Next);
		Tap("Restart", g.Restart);
	}
}
