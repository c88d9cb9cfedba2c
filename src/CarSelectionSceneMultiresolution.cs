/*
 * Forces landscape orientation, then sizes the GUITexture tagged bg1 to the full screen, centered
 * on its position and shifted up by Utils.getY(73).
 */
using UnityEngine;

public class CarSelectionSceneMultiresolution : MonoBehaviour
{
	private GUITexture texture1;

	private GUITexture texture2;

	private void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		this.texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
		Rect rect = new Rect(-(Screen.width / 2), -(Screen.height / 2) + Utils.getY(73f), Screen.width, Screen.height);
		this.texture1.pixelInset = rect;
	}

	private void Update()
	{
	}
}
