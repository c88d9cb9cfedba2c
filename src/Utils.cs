using UnityEngine;

// A class with some useful functions that deals with device resolution
public class Utils
{
	// Return real X coormidate according to the device resolution
	public static float getX(float valX)
	{
		// Reference width is 800, so 400 maps to half of Screen.width.
		float s = (valX / (800f)) * 100;
		return s / 100f * Screen.width;
	}
	// Return real Y coormidate according to the device resolution
	public static float getY(float valY)
	{
		
		float s = (valY / (480f)) * 100;
		return s / 100f * Screen.height;
	}
	// Return true if device back key pressed
	public bool isBackKeyPressed()
	{
		// On Android the back key arrives as Escape.
		return Input.GetKeyDown(KeyCode.Escape);
	}
}
