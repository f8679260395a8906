/*
 * Plays levels 1 and 5 through the Run helpers to check the cargo levels. It covers forklifting
 * containers onto wagons, handing control to the train, driving with throttle, brake, steering and
 * horn, and crashes at signs and signals. It also covers unloading at the stop point, delivery to
 * end points, the timer, the pause menu, camera views and road trucks. Timed steps go through wait
 * commands, so each expected position and speed is tied to simulated seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Run
{
	/// <summary>
	/// Placing both level 1 containers is what hands control to the train, as the second test
	/// checks after the second touch.
	/// </summary>
	static void Load() { Do("touch Container1 Wagon1/Parking", "touch Container2 Wagon2/Parking"); }

	/// <summary>
	/// Read afresh on each use, so it gives the speed after the latest command.
	/// </summary>
	static float Speed => Get<waypoints>("Engine").speed;

	/// <summary>
	/// Positions come from float arithmetic, so this allows a distance of 0.01 and prints both
	/// vectors on failure.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, $"{expected} != {actual}"); }

	[Fact]
	public void LevelSetupPlacesTheLevelsObjects()
	{
		Play(1);
		// Level 1 shows only its own barrier, forklift and two parking spots, allows 60 seconds
		// and hides Help1 after 5.
		Assert.True(Active("Barrier1") && Active("WayArrow1") && !Active("Barrier2"));
		Assert.True(Active("Forklift1") && !Active("Forklift2"));
		Near(Get<Transform>("PickPoint1").position, Get<Transform>("Forklift1").position);
		Assert.True(Active("Wagon2/Parking") && !Active("Wagon3/Parking"));
		Assert.Equal("60 sec", Get<Text>("Time").text);
		Assert.True(Active("Help1") && Active("Container1/Arrow"));
		Do("wait 5");
		Assert.False(Active("Help1"));

		Host.Boot();
		Play(5);
		Assert.True(Active("Barrier5") && Active("Wagon3/Parking"));
		// In level 5 Help1 does not show, Container4 has an arrow and Container3 none, and 100
		// seconds are allowed.
		Assert.True(!Active("Help1") && !Active("Container3/Arrow") && Active("Container4/Arrow"));
		Assert.Equal("100 sec", Get<Text>("Time").text);
	}

	[Fact]
	public void LoadingTheLastContainerSwitchesToTheTrain()
	{
		Play(1);
		Transform parking = Get<Transform>("Wagon1/Parking");
		// Placing parents the container to the wagon at the parking spot and makes its body
		// kinematic; the forks end at 0.6.
		Do("touch Container1 Wagon1/Parking");
		Transform container = Get<Transform>("Container1");
		Assert.Equal("Wagon1", container.parent.name);
		Near(parking.position, container.position);
		Assert.True(container.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(0.6f, Get<Transform>("Forklift1/Forks").localPosition.y);
		Assert.False(Active("Wagon1/Parking") || Active("Throttle"));

		// The second container moves the controls, camera target, HUD mode and a follow distance
		// of 10 to the engine, and the forklift to DropPoint1.
		Do("touch Container2 Wagon2/Parking");
		Assert.True(Active("Throttle") && Active("HandBrake") && !Active("Up"));
		Assert.True(Active("Engine/CameraTarget") && !Active("Forklift1/CameraTarget"));
		HudCamera hud = Get<HudCamera>("HudCamera");
		Assert.Same(Get<Transform>("Engine/CameraTarget").gameObject, hud.target);
		Assert.True(hud.isTrain && !hud.isForklift);
		Assert.Equal(10, Get<SmoothFollowCSharp>("Main Camera").distance);
		Near(Get<Transform>("DropPoint1").position, Get<Transform>("Forklift1").position);
		Assert.False(Active("Container3/Arrow"));

		// Because the container is a child of the wagon, 2 seconds at throttle 3 must carry it
		// more than 0.5 along z.
		float z = container.position.z;
		Do("slide Throttle 3", "wait 2");
		Assert.True(container.position.z > z + 0.5f);
	}

	[Fact]
	public void TheThrottleBrakeSteeringAndHornDriveTheTrain()
	{
		Play(1);
		Load();
		Assert.InRange(Get<Transform>("Engine").eulerAngles.y, 0.5f, 5);
		Do("slide Throttle 3");
		// The speed starts at 0.01 for engine and wagon alike and reaches 2.06 after 4.1 seconds,
		// shown rounded as "2 mph".
		Assert.Equal(0.01f, Speed, 3);
		Assert.Equal(0.01f, Get<waypoints2>("Wagon3").speed, 3);
		Do("wait 4.1");
		Assert.Equal(2.06f, Speed, 2);
		Assert.Equal("2 mph", Get<Text>("Speed").text);

		// Half a second of steering gives a directionX of about 0.1 either way, and releasing sets
		// it back to 0 at once.
		Do("press Right", "wait 0.5");
		Assert.InRange(Get<waypoints>("Engine").directionX, 0.1f, 0.11f);
		Do("release Right", "press Left", "wait 0.5");
		Assert.InRange(Get<waypoints>("Engine").directionX, -0.11f, -0.1f);
		Do("release Left");
		Assert.Equal(0, Get<waypoints>("Engine").directionX);

		// After 8 more seconds the engine is past z 25 on a straight stretch: its heading holds,
		// it moves along forward, and Wagon1 stays within 6 units.
		Do("wait 8");
		Transform engine = Get<Transform>("Engine");
		Assert.True(engine.position.z > 25);
		float heading = engine.eulerAngles.y;
		Vector3 from = engine.position, ahead = engine.forward;
		Do("wait 1");
		Assert.Equal(heading, engine.eulerAngles.y, 3);
		Near(ahead, (engine.position - from).normalized);
		Assert.True((Get<Transform>("Wagon1").position - engine.position).magnitude < 6);

		// The handbrake brings speed near 0 and resets the throttle slider; the button's sprite is
		// swapped only while it is held.
		Do("press HandBrake", "wait 1");
		Assert.InRange(Speed, -0.1f, 0.1f);
		Assert.Equal(0, Get<Slider>("Throttle").value);
		Assert.NotNull(Get<Button>("HandBrake").image.overrideSprite);
		Do("release HandBrake");
		Assert.Null(Get<Button>("HandBrake").image.overrideSprite);

		Said();
		// Two taps in a row give exactly one horn line; after 8 seconds the horn plays again.
		Do("tap Horn", "tap Horn");
		Assert.Single(Said().Split('\n'), l => l == "sound: Horn");
		Do("wait 8", "tap Horn");
		Assert.Contains("sound: Horn", Said());
	}

	[Fact]
	public void HintsShowOnceAndSignsAnimate()
	{
		Play(1);
		// Each trigger shows the hand and is removed, so its hint shows once; the hand hides after
		// 3 seconds.
		Do("touch Engine Cube");
		Assert.True(Active("Canvas/pointing hand") && !Active("Cube"));
		Do("wait 3");
		Assert.False(Active("pointing hand"));
		Do("touch Engine Brake");
		Assert.True(Active("pointing hand") && !Active("Brake"));
		Assert.Contains("animation: pointing hand pressBrake", Said());
		Do("wait 3");
		Assert.False(Active("pointing hand"));

		// Entering and leaving the sign play two board clips. The trailing newlines keep the first
		// match from accepting the second clip's name, which plays at speed 0.6.
		Do("touch Engine Sign", "part Engine Sign");
		string said = Said();
		Assert.Contains("animation: Board stopSignAnimation\n", said);
		Assert.Contains("animation: Board stopSignAnimation 1\n", said);
		Assert.Equal(0.6f, Get<Animation>("Sign/Board")["stopSignAnimation 1"].speed);
	}

	[Fact]
	public void TheStopSignARedSignalAndATruckOnTheStopSignCrash()
	{
		Play(1);
		Do("touch Engine StopSign");
		Assert.Equal("Game Over", Scene);
		Assert.True(Active("Crash"));

		Host.Boot();
		Play(1);
		// With the elephant aboard, Signal1 lets the engine pass while Signal2 stores Crash in the
		// GameOver pref and ends the game.
		Do("touch ELEPHANT ELEPHANT1", "touch ELEPHANT ELEPHANT2");
		Do("touch Engine Signal1");
		Assert.Equal("GamePlay", Scene);
		Do("touch Engine Signal2");
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Scene);

		Host.Boot();
		Play(1);
		Do("touch Truck1 StopSign");
		Assert.Equal("Game Over", Scene);
		Assert.True(Active("Crash"));
	}

	[Fact]
	public void StoppingInsideTheStopPointUnloadsOnce()
	{
		Play(1);
		Load();
		// Entering the stop point while moving leaves Container1 on Wagon1; only stopping with the
		// handbrake unloads it.
		Do("slide Throttle 3", "wait 1", "touch Engine StopPoint", "wait 1");
		Assert.Equal("Wagon1", Get<Transform>("Container1").parent.name);
		Do("press HandBrake", "wait 1");
		Transform container = Get<Transform>("Container1");
		// Unloading detaches the container, makes it non-kinematic, shows two end points and
		// returns control to the forklift at follow distance 3.
		Assert.Null(container.parent);
		Assert.False(container.GetComponent<Rigidbody>().isKinematic);
		Transform ends = Get<Transform>("EndPoints");
		Assert.Equal(2, Enumerable.Range(0, ends.childCount).Count(i => ends.GetChild(i).gameObject.activeSelf));
		Assert.True(Active("EndPoint") && Active("Up") && !Active("Throttle") && Active("Help3"));
		Assert.True(Active("Forklift1/CameraTarget") && !Active("Engine/CameraTarget"));
		Assert.True(Get<HudCamera>("HudCamera").isForklift);
		Assert.Equal(3, Get<SmoothFollowCSharp>("Main Camera").distance);

		// The forklift camera target's rotation must not drift while the forklift stands.
		Quaternion view = Get<Transform>("Forklift1/CameraTarget").localRotation;
		Do("wait 1");
		Assert.Equal(view, Get<Transform>("Forklift1/CameraTarget").localRotation);
	}

	[Fact]
	public void DeliveringTheLastContainerCompletesTheLevel()
	{
		Play(1);
		Load();
		// Here the train is stopped before it reaches the stop point, and unloading must not move
		// the container.
		Do("slide Throttle 3", "wait 2", "press HandBrake", "wait 1");
		Vector3 onTrain = Get<Transform>("Container1").position;
		Do("touch Engine StopPoint");
		Near(onTrain, Get<Transform>("Container1").position);
		Transform end = Get<Transform>("EndPoint");
		// Delivery snaps the container to the end point, freezes it and hides that point; the
		// second delivery completes the level.
		Do("touch Container1 EndPoint");
		Near(end.position, Get<Transform>("Container1").position);
		Assert.True(Get<Rigidbody>("Container1").isKinematic && !end.gameObject.activeSelf);
		Assert.Equal("GamePlay", Scene);
		Do("touch Container2 EndPoint");
		Assert.Equal("Game Over", Scene);
		Assert.True(Active("LevelComplete"));
	}

	[Fact]
	public void TheTimerRunsOutButStandsWhilePaused()
	{
		Play(1);
		// 50 seconds before the pause and 8 after it keep level 1 running and one more ends it
		// with TimeUp, so the 20 paused seconds do not count.
		Do("wait 50", "tap Pause", "wait 20");
		string left = Get<Text>("Time").text;
		Do("wait 5");
		Assert.Equal(left, Get<Text>("Time").text);
		Do("tap Resume", "wait 8");
		Assert.Equal("GamePlay", Scene);
		Do("wait 1");
		Assert.Equal("Game Over", Scene);
		Assert.True(Active("TimeUp"));
	}

	[Fact]
	public void TheForksMoveBetweenTheirLimits()
	{
		Play(1);
		Transform forks = Get<Transform>("Forklift1/Forks");
		// Holding Up for 1 second brings the forks to about 0.71, and Down for 2 seconds to about
		// -0.81.
		Do("press Up", "wait 1");
		Assert.InRange(forks.localPosition.y, 0.7f, 0.72f);
		Do("release Up", "press Down", "wait 2");
		Assert.InRange(forks.localPosition.y, -0.82f, -0.8f);
	}

	[Fact]
	public void EachViewTapAppliesTheNextViewAndTheCameraFollows()
	{
		Play(1);
		SmoothFollowCSharp follow = Get<SmoothFollowCSharp>("Main Camera");
		Transform target = Get<Transform>("Forklift1/CameraTarget");
		// The first tap sets distance 5 and turns the target by 45 degrees; after five taps
		// distance is 4, height 2, and the camera faces its target.
		Do("tap CameraView");
		Assert.Equal(5, follow.distance);
		Assert.Equal(45, target.localRotation.eulerAngles.y, 2);
		Do("tap CameraView", "tap CameraView", "tap CameraView", "tap CameraView");
		Assert.Equal(4, follow.distance);
		Assert.Equal(2, follow.height);
		Assert.Same(target, follow.target);
		Near((target.position - follow.transform.position).normalized, follow.transform.forward);

		// Once loaded, a tap applies to the engine's target instead: distance 12 and 90 degrees.
		Load();
		Do("tap CameraView");
		Assert.Equal(12, follow.distance);
		Assert.Equal(90, Get<Transform>("Engine/CameraTarget").localRotation.eulerAngles.y, 2);
		Assert.Same(Get<Transform>("Engine/CameraTarget"), follow.target);
	}

	[Fact]
	public void ThePauseMenuStopsTimeAndLeads()
	{
		Play(1);
		Said();
		// Pausing sets timeScale to 0 and prints an ad line within 6 seconds; Help1 stays up while
		// paused and hides 5 seconds after resuming.
		Do("tap Pause", "wait 6");
		Assert.Contains("ad: Unity Ads", Said());
		Assert.True(Active("PauseMenu") && Active("Help1"));
		Assert.Equal(0, Time.timeScale);
		Do("tap Resume");
		Assert.False(Active("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
		Do("wait 5");
		Assert.False(Active("Help1"));

		// Restart must load a new scene, so the HudCamera found afterwards is another object;
		// Restart and Home both leave timeScale at 1.
		GameObject hud = GameObject.Find("HudCamera");
		Do("tap Pause", "tap Restart");
		Assert.Equal("GamePlay", Scene);
		Assert.NotSame(hud, GameObject.Find("HudCamera"));
		Assert.Equal(1, Time.timeScale);
		Do("tap Pause", "tap Home");
		Assert.Equal("Main Menu", Scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TrucksFollowTheirPathsAndBrakeBehindTraffic()
	{
		Play(1);
		// Truck3 starts at z -4 with drag 5; it and Truck4 move within a second.
		Assert.True(Get<Transform>("Truck1").position.z > 0);
		Assert.Equal(-4, Get<Transform>("Truck3").position.z);
		Assert.Equal(5, Get<Rigidbody>("Truck3").drag);
		Do("wait 1");
		Assert.True(Get<Transform>("Truck3").position.z > -4);
		Assert.True(Get<Transform>("Truck4").position.z > 0);

		// temp names the truck's current target; reaching a point advances it, and from the last
		// point of path 1 on to path 2.
		waypoints1 truck = Get<waypoints1>("Truck1");
		Assert.Equal("Truck1Path1Point1", truck.temp.name);
		Do("touch Truck1 Truck1Path1Point1");
		Assert.Equal("Truck1Path1Point2", truck.temp.name);
		Do("touch Truck1 Truck1Path1Point2");
		Assert.Equal("Truck1Path2Point1", truck.temp.name);

		Assert.InRange(Get<Transform>("WayArrow1").eulerAngles.y, 5, 8);
	}
}
