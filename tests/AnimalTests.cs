/*
 * Drives the animal levels through the Run helpers and checks the scene each command leaves. It
 * covers an animal walking from its first marker to its second and into a cage, the train leaving
 * once the level's animals are aboard, the follow camera's aim, and unloading into the end scene.
 * Said drains printed output, so each later Said holds only what the steps in between printed.
 * Host.Boot restarts from the splash inside a test.
 */
using UnityEngine;
using Xunit;

public class AnimalTests : Run
{
	/// <summary>
	/// Touches each named animal to its markers name1 and then name2, the order the first test
	/// shows walks it into a cage; several names board one after another.
	/// </summary>
	static void Board(params string[] animals)
	{
		foreach (var animal in animals) Do($"touch {animal} {animal}1", $"touch {animal} {animal}2");
	}

	[Fact]
	public void AnimalsWalkTheirMarkersIntoTheirCagesAndTheTrainLeavesWhenTheLevelsNumberAreAboard()
	{
		// At the start only the first animal walks, and only its first marker is shown; touching
		// that marker swaps it for the second.
		Play(2);
		Assert.True(Get<waypoint>("ELEPHANT").enabled);
		string said = Said();
		Assert.Contains("animation: ELEPHANT walk", said);
		Assert.DoesNotContain("animation: LION walk", said);
		Assert.True(Active("ELEPHANT/Arrow") && Active("ELEPHANT/CameraTarget") && Active("ELEPHANT1") && !Active("ELEPHANT2"));
		Assert.False(Get<waypoint>("LION").enabled);
		Do("touch ELEPHANT ELEPHANT1");
		Assert.True(!Active("ELEPHANT1") && Active("ELEPHANT2"));
		Do("touch ELEPHANT ELEPHANT2");
		Assert.Equal("Cage1", Get<Transform>("ELEPHANT").parent.name);
		Assert.False(Get<waypoint>("ELEPHANT").enabled || Get<BoxCollider>("ELEPHANT").enabled);
		said = Said();
		Assert.Contains("animation: ELEPHANT idle", said);
		Assert.Contains("animation: LION walk", said);
		Assert.True(Get<waypoint>("LION").enabled && Active("LION/Arrow") && Active("LIONTarget"));
		// With one animal of level 2 aboard, the train controls and smoke stay off; the second
		// animal closes its cage and doors and brings them up.
		Assert.False(Active("Throttle") || Active("Engine/Smoke"));

		Board("LION");
		said = Said();
		Assert.Contains("animation: CageDoor3 CageDoorClose", said);
		Assert.Contains("animation: Door3 DoorClose", said);
		Assert.True(Active("Throttle") && Active("Horn") && !Active("Joystick") && !Active("TrainCollider") && Active("Engine/Smoke"));
		Assert.Equal(5, Get<SmoothFollowCSharp>("Main Camera").distance);

		// Signal1 starts on Light3 and Signal2 on Light2; after 15 seconds Signal1 shows Light2
		// and Signal2's Light2 is off.
		Assert.True(!Get<Light>("Signal1/Light2").enabled && Get<Light>("Signal1/Light3").enabled);
		Assert.True(Get<Light>("Signal2/Light2").enabled && !Get<Light>("Signal2/Light3").enabled);
		Do("wait 15");
		Assert.True(Get<Light>("Signal1/Light2").enabled && !Get<Light>("Signal2/Light2").enabled);

		// At level 10, eight animals aboard leave the smoke off, and the ninth, caged in Cage3,
		// turns it on.
		Host.Boot();
		Play(10);
		Board("ELEPHANT", "LION", "FOX", "RHINOCEROS", "ZEBRA", "GOAT", "HIPPOPOTAMUS", "BEAR");
		Assert.False(Active("Engine/Smoke"));
		Board("STANDARD_WOLF");
		Assert.Equal("Cage3", Get<Transform>("STANDARD_WOLF").parent.name);
		Assert.True(Active("Engine/Smoke"));
	}

	[Fact]
	public void TheFollowCameraLooksAtTheWalkingAnimal()
	{
		Play(1);
		Transform camera = Get<Transform>("AnimalCamera"), target = Get<Transform>("ELEPHANT/CameraTarget");
		Assert.Equal(150, Get<Camera>("AnimalCamera").farClipPlane);
		// The unit vector from camera to target must match camera.forward within 0.01, so the
		// camera points at the target.
		Vector3 toTarget = (target.position - camera.position).normalized;
		Assert.True((toTarget - camera.forward).magnitude < 0.01f);
	}

	[Fact]
	public void UnloadingReleasesAnimalsUntilNoneIsAboard()
	{
		Play(1);
		Board("ELEPHANT");
		Do("tap ControlsActivation");
		Assert.True(Active("Joystick") && !Active("Throttle") && !Active("Horn"));

		// Drains earlier output so the next Said holds only the unload.
		Said();
		Do("tap UnLoadAnimals");
		string said = Said();
		// The trailing newline matches the plain CageDoor clip and not a longer clip name that
		// starts with it.
		Assert.Contains("animation: CageDoor1 CageDoor\n", said);
		Assert.Contains("animation: Door1 DoorOpen", said);
		Assert.True(Active("EndTarget1") && !Active("EndTarget2"));
		Assert.True(Get<waypoint>("LION").enabled && Active("LION/CameraTarget"));
		Assert.Equal("GamePlay", Scene);
		// The second tap leads to Game Over with LevelComplete shown.
		Do("tap UnLoadAnimals");
		Assert.Equal("Game Over", Scene);
		Assert.True(Active("LevelComplete"));
	}
}
