/*
 * Shows a modal notice while isShown is true, drawing a full-screen backdrop, a centred dialog
 * texture and an OK button that calls Hide. The dialog rect is computed once in the constructor
 * from the Screen size at that moment.
 */
using UnityEngine;

public class NotEnoughCoinsDialog
{
	//GameObjects
	private GUISkin	button_ok;
		
	//Textures
	private Texture2D dialog;
	private Texture2D bg_transparent;
		
	//OtherComponents
	public bool isShown;
		
	//Rect
	private Rect rect;
	
	public NotEnoughCoinsDialog(){
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Not_Enough_Coins", typeof(Texture2D));
		bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
		button_ok = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin));
		
		// Centres the dialog on each axis. For example, an 800-wide screen and a scaled width of
		// 400 give x = 400 - 200 = 200.
		rect = new Rect(
			Screen.width/2 - Utils.getX(dialog.width)/2,
			Screen.height/2 - Utils.getY(dialog.height)/2,
			Utils.getX(dialog.width), Utils.getY(dialog.height)
		);
	}
	
		
	public void Show(){
		isShown = true;
	}
	public void Hide(){
		isShown = false;
	}
	
		
	public void OnGUI(){
		if (isShown)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			GUI.DrawTexture(rect, dialog);
		       
			GUI.skin = button_ok;
		    // The OK button is drawn at 1/1.2 of its active-state background size, about 83%.
		    if (GUI.Button(new Rect((Utils.getX(310)), Utils.getY(305), Utils.getX(button_ok.button.active.background.width)/1.2f, Utils.getY(button_ok.button.active.background.height)/1.2f), ""))
			{
				Hide();
			}
		}
	}
}
