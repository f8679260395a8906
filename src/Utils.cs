/*
 * Scales coordinates from an 800 by 480 layout to the screen; getX(400) returns half of
 * Screen.width.
 */
using UnityEngine;

public class Utils {

	public static float getX(float valX)
	{
		float convertedVal = ((valX/800) * 100);
		return (convertedVal/100 * Screen.width);
	}

	public static float getY(float valY)
	{
		float convertedVal = ((valY/480) * 100);
		return (convertedVal/100 * Screen.height);
	}

	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}
}
