// The GamePlay scene, built as the scene file would hold it: the HUD, the forklifts, containers and
// train, the route with its signals and signs, the traffic, and the animals that board the train.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// HudCamera and GameManager share the one "HudCamera" object, which is later handed to the
	/// engine's waypoints script and to each ContainerGetter as the HUD.
	/// </summary>
	static void GamePlay()
	{
		GameObject hud = Obj("HudCamera");
		HudCamera h = hud.AddComponent<HudCamera>();
		GameManager g = hud.AddComponent<GameManager>();
		h.isForklift = true;
		// Ten level times, matching the ten entries that Points gives each per-level array and the
		// ten containerCount entries. Each of the six camera arrays that follow holds five values.
		h.LevelTime = new float[] { 60, 70, 80, 90, 100, 110, 120, 130, 140, 150 };
		h.distance = new float[] { 8, 10, 12, 6, 14 };
		h.height = new float[] { 3, 4, 5, 2, 6 };
		h.rotation = new float[] { 0, 30, 90, -30, 180 };
		h.forkliftDistance = new float[] { 4, 5, 6, 3, 7 };
		h.forkliftHeight = new float[] { 2, 2.5f, 3, 1.5f, 4 };
		h.forkliftRotation = new float[] { 0, 45, 90, -45, 180 };
		// Each call gives ten markers named name1 to name10 in their own column: x -10, -20 and so
		// on, with z running 5 to 50. For example, PickPoint3 sits at (-10, 0, 15), and the train
		// points use x 0.
		g.vehiclePickPoints = Points("PickPoint", -10);
		g.vehicleDropPoints = Points("DropPoint", -20);
		g.stopPositions = Points("StopPosition", -30);
		g.containersPosition = Points("ContainersPosition", -40);
		g.endPointPositions = Points("EndPointPosition", -50);
		g.trainDroppingPoints = Points("TrainPoint", 0);
		// Ten counts, one per level, none above the four containers built below.
		g.containerCount = new[] { 2, 2, 3, 3, 3, 3, 3, 3, 3, 3 };
		g.helps = Row("Help", 3);
		g.barriers = Row("Barrier", 10);
		g.wayArrows = Row("WayArrow", 10);
		// All ten way arrows come from Row and start inactive, so their Rotate scripts run only
		// once an arrow is activated.
		foreach (var arrow in g.wayArrows) arrow.AddComponent<Rotate>();

		// Throttle, HandBrake, Left and Right are built inactive through Hold, so they answer
		// press and release but never a tap. The throttle's press is OnThrottleUp, and it has no
		// release.
		GameObject throttle = Hold("Throttle", h.OnThrottleUp, null, false);
		h.throttle = throttle.AddComponent<Slider>();
		GameObject brake = Hold("HandBrake", h.HandBreakPressed, h.HandBreakReleased, false);
		h.brake = brake.AddComponent<Button>();
		brake.AddComponent<Image>();
		// A Sprite made in code, with no art behind it.
		h.pressedBrake = new Sprite();
		GameObject left = Hold("Left", h.LeftBtnPressed, h.LeftBtnReleased, false);
		GameObject right = Hold("Right", h.RightBtnPressed, h.RightBtnReleased, false);
		h.horn = Tap("Horn", h.Horn, active: false);
		h.horn.AddComponent<AudioSource>();
		h.speedText = Label("Speed", active: false);
		// Steering and Pedals stand for the car-controller asset's own forklift controls.
		g.Controls = new[] { Hold("Up", h.UpBtnPressed, h.UpBtnReleased), Hold("Down", h.DownBtnPressed, h.DownBtnReleased),
			Obj("Steering"), Obj("Pedals"), throttle, brake, left, right, h.horn, h.speedText.gameObject };
		h.time = Label("Time");
		Tap("CameraView", h.camera);
		Tap("Pause", h.Pause);
		h.pauseMenu = Obj("PauseMenu", active: false);
		// Resume, Home and Restart are children of the inactive PauseMenu, so a name look-up or a
		// tap reaches them only after PauseMenu is activated.
		Tap("Resume", h.Resume, h.pauseMenu);
		Tap("Home", h.Home, h.pauseMenu);
		Tap("Restart", h.Restart, h.pauseMenu);
		h.loading = Obj("Loading", active: false);
		// Tagged MainCamera, so Camera.main and a tag look-up find this camera.
		h.mainCamera = Obj("Main Camera", tag: "MainCamera");
		h.mainCamera.AddComponent<Camera>();
		h.mainCamera.AddComponent<SmoothFollowCSharp>();

		GameObject vehicles = Obj("Vehicles");
		g.vehicleHolder = vehicles.transform;
		// Two forklifts are built inactive under Vehicles. h.Forks[i] is the Forks child of
		// g.Vehicles[i], and each forklift has its own CameraTarget.
		g.Vehicles = new GameObject[2];
		h.Forks = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			g.Vehicles[i] = Obj("Forklift" + (i + 1), vehicles, false);
			h.Forks[i] = Obj("Forks", g.Vehicles[i]);
			Obj("CameraTarget", g.Vehicles[i], tag: "CameraTarget");
		}

		GameObject train = Obj("Train");
		// The engine is both GameManager's Train and the holder of the train's waypoints script.
		// Its trigger box makes contacts with it raise trigger events on its scripts.
		GameObject engine = g.Train = Obj("Engine", train).Trigger();
		waypoints w = engine.AddComponent<waypoints>();
		w.HudCamera = hud;
		w.mainCamera = h.mainCamera;
		engine.AddComponent<AudioSource>();
		// Unlike the forklifts' targets, the engine's CameraTarget starts inactive, so a tag
		// look-up passes it over until it is shown.
		Obj("CameraTarget", engine, false, "CameraTarget");
		Obj("Cabin", engine);
		Obj("Smoke", engine, false);
		// Slot 0 is the engine and the loop fills slots 1 to 3, so each wagon's waypoints2.temp is
		// the transform in front of it: Wagon1 follows the engine and Wagon2 follows Wagon1.
		h.Engines = new[] { engine, null, null, null };
		g.parkingsInTrain = new GameObject[3];
		GameObject[] cages = new GameObject[3], doors = new GameObject[6];
		for (int i = 1; i <= 3; i++)
		{
			// Wagons trail the engine 5 apart, local to Train: Wagon1 at z -5 and Wagon3 at z -15.
			GameObject wagon = h.Engines[i] = Obj("Wagon" + i, train).At(0, 0, -5 * i);
			wagon.AddComponent<waypoints2>().temp = h.Engines[i - 1].transform;
			// Each wagon's Parking trigger sits one unit up and starts inactive.
			g.parkingsInTrain[i - 1] = Obj("Parking", wagon, false).At(0, 1, 0).Trigger();
			cages[i - 1] = Obj("Cage" + i, wagon);
			// The doors array holds the three cage doors at 0 to 2 and the three wagon doors at 3
			// to 5. For i = 2, CageDoor2 goes to slot 1 and Door2 to slot 4, and AnimalController
			// later gets the whole array.
			doors[i - 1] = Obj("CageDoor" + i, cages[i - 1]);
			doors[i + 2] = Obj("Door" + i, wagon);
		}
		foreach (var door in doors) door.AddComponent<Animation>();

		GameObject containers = Obj("Containers");
		g.ContainerHolder = containers.transform;
		g.Containers = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Four containers 3 apart along x (0, 3, 6, 9). Each has a rigidbody, a solid box, a
			// rotating Arrow child and a ContainerGetter that points at the HUD object.
			GameObject c = g.Containers[i] = Obj("Container" + (i + 1), containers).At(3 * i, 0, 0);
			c.AddComponent<ContainerGetter>().hudCam = hud;
			c.AddComponent<Rigidbody>();
			c.AddComponent<BoxCollider>();
			Obj("Arrow", c).AddComponent<Rotate>();
		}
		GameObject ends = Obj("EndPoints");
		g.endPositionHolder = ends.transform;
		// Three inactive end-point triggers under EndPoints, at x 0, 3 and 6.
		g.endPoints = Enumerable.Range(0, 3).Select(i => Obj("EndPoint", ends, false).At(3 * i, 0, 0).Trigger()).ToArray();
		g.stop = Obj("StopPoint").Trigger().transform;

		// Three triggers tagged "waypoint", with x drifting 0.3 each step while z runs 11, 17 and
		// 23.
		for (int i = 1; i <= 3; i++) Obj("Waypoint" + i, tag: "waypoint").At(0.3f * i, 0, 5 + 6 * i).Trigger();
		w.signals = new GameObject[7];
		// Seven signals tagged "indi", 10 apart from z 5 to 65. Each has four Light children that
		// start disabled.
		for (int i = 0; i < 7; i++)
		{
			w.signals[i] = Obj("Signal" + (i + 1), tag: "indi").At(-3, 0, 5 + 10 * i).Trigger();
			for (int k = 1; k <= 4; k++) Obj("Light" + k, w.signals[i]).AddComponent<Light>().enabled = false;
		}
		// The inner Obj call runs first, so the tagged Sign trigger exists before Board is
		// parented to it.
		Obj("Board", Obj("Sign", tag: "sign").Trigger()).AddComponent<Animation>();
		Obj("StopSign", tag: "stopSign").AddComponent<BoxCollider>();
		Obj("Cube").Trigger();
		Obj("Brake").Trigger();
		Obj("pointing hand", Obj("Canvas"), false).AddComponent<Animation>();

		// The out array is reused for each truck after its three paths are copied into that
		// truck's script: next0, next and next1 take paths 0, 1 and 2.
		waypoints1 truck1 = Truck("Truck1", 20, 0, out Transform[] paths).AddComponent<waypoints1>();
		(truck1.next0, truck1.next, truck1.next1) = (paths[0], paths[1], paths[2]);
		waypoints3 truck3 = Truck("Truck3", 20, -4, out paths).AddComponent<waypoints3>();
		(truck3.next0, truck3.next, truck3.next1) = (paths[0], paths[1], paths[2]);
		waypoints4 truck4 = Truck("Truck4", 40, 0, out paths).AddComponent<waypoints4>();
		(truck4.next0, truck4.next, truck4.next1) = (paths[0], paths[1], paths[2]);

		GameObject animals = Obj("Animals");
		AnimalController a = animals.AddComponent<AnimalController>();
		a.cameraControl = Obj("AnimalCamera").At(-60, 5, -10);
		a.cameraControl.AddComponent<Camera>();
		a.cameraControl.AddComponent<FollowTarget>();
		a.engine = engine;
		a.JoyStick = Obj("Joystick");
		a.TrainCollider = Obj("TrainCollider", train);
		// The animal controller gets the five driving controls built inactive above, not Up, Down,
		// Steering or Pedals.
		a.controls = new[] { throttle, brake, left, right, h.horn };
		a.cageDoors = doors;
		a.endTarget = Row("EndTarget", 9);
		// Index i ties an animal to its name, arrow, camera target, target holder and end target.
		string[] names = { "ELEPHANT", "LION", "FOX", "RHINOCEROS", "ZEBRA", "GOAT", "HIPPOPOTAMUS", "BEAR", "STANDARD_WOLF" };
		(a.Animals, a.Arrows, a.cameraTarget, a.targets) = (new GameObject[9], new GameObject[9], new GameObject[9], new GameObject[9]);
		for (int i = 0; i < 9; i++)
		{
			// The animals stand in a column at x -60, 3 apart along z.
			GameObject animal = a.Animals[i] = Obj(names[i], animals).At(-60, 0, 3 * i);
			waypoint walk = animal.AddComponent<waypoint>();
			// Each walking script starts disabled, with speed 1 and the three cages as its train
			// cages.
			walk.enabled = false;
			walk.speed = 1;
			walk.trainCages = cages;
			animal.AddComponent<Animation>();
			animal.AddComponent<Rigidbody>().isKinematic = true;
			animal.AddComponent<BoxCollider>();
			a.Arrows[i] = Obj("Arrow", animal, false);
			// Tagged "AnimalCollider", it sits one up and two behind the animal and starts
			// inactive.
			a.cameraTarget[i] = Obj("CameraTarget", animal, false, "AnimalCollider").At(0, 1, -2);
			// The animal's markers lie under its target, the first active and the rest inactive.
			a.targets[i] = Obj(names[i] + "Target", active: false);
			// For animal i, k = 1 and 2 give markers at x -55 and -50 in that animal's row at z
			// 3i. walk.target holds their transforms in that order.
			walk.target = Enumerable.Range(1, 2).Select(k => Obj(names[i] + k, a.targets[i], k == 1).At(-60 + 5 * k, 0, 3 * i).Trigger().transform).ToArray();
		}
		Tap("UnLoadAnimals", a.UnLoadAnimals);
		Tap("ControlsActivation", a.ControlsActivation);
	}

	/// <summary>A place for each of the ten levels, in a row along z at x.</summary>
	static Transform[] Points(string name, float x)
	{
		// Level i's marker sits at z 5i, so entries 0 to 9 cover z 5 to 50.
		return Enumerable.Range(1, 10).Select(i => Obj(name + i).At(x, 0, 5 * i).transform).ToArray();
	}

	/// <summary>Inactive objects, name1 to name(count).</summary>
	static GameObject[] Row(string name, int count)
	{
		// Every object made here starts inactive.
		return Enumerable.Range(1, count).Select(i => Obj(name + i, active: false)).ToArray();
	}

	/// <summary>A truck at x, z, and its three paths of two points each, ahead of it.</summary>
	static GameObject Truck(string name, float x, float z, out Transform[] paths)
	{
		// Trucks are tagged "Traffic" and carry a rigidbody and a solid box that is not a trigger.
		GameObject truck = Obj(name, tag: "Traffic").At(x, 0, z);
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<BoxCollider>();
		paths = new Transform[3];
		for (int k = 0; k < 3; k++)
		{
			GameObject path = Obj(name + "Path" + (k + 1));
			// Path k's two points sit at z + 20k + 10 and z + 20k + 20 on the truck's x. For
			// Truck3 (z -4), path index 2 has points at z 46 and 56.
			for (int j = 1; j <= 2; j++) Obj(path.name + "Point" + j, path).At(x, 0, z + 20 * k + 10 * j).Trigger();
			paths[k] = path.transform;
		}
		return truck;
	}
}
