/*
 * At 1600 by 960, getX(400) gives 800 and getY(240) gives 480, and Escape reads as back only in
 * the frame after the press.
 */
using UnityEngine;
using Xunit;

public class UtilsTests
{
	[Fact]
	public void ScalesTheLayoutToTheScreenAndSeesBackInTheFrameAfterThePress()
	{
		Screen.width = 1600;
		Screen.height = 960;
		Assert.Equal(800, Utils.getX(400), 3);
		Assert.Equal(480, Utils.getY(240), 3);

		var utils = new Utils();
		Input.PressKey(KeyCode.Escape);
		Assert.False(utils.isBackKeyPressed());
		Engine.Frame(0.02f);
		Assert.True(utils.isBackKeyPressed());
		Engine.Frame(0.02f);
		Assert.False(utils.isBackKeyPressed());
	}
}
