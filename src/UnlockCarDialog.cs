/*
 * Draws an unlock-car confirmation while isShown is true: a full-screen backdrop, a centred dialog
 * and Yes and No buttons. Each click only raises UnlockCar_Yes_OnClick or UnlockCar_No_OnClick.
 * Hiding the dialog is left to the subscriber. Both events are invoked without null checks, so
 * handlers must be attached before Show.
 */
using UnityEngine;

public class UnlockCarDialog
{
	//Actions
	public delegate void OnClickEvent();
	public  event OnClickEvent UnlockCar_Yes_OnClick;
	public  event OnClickEvent UnlockCar_No_OnClick;
	
	//GameObjects
	private GUISkin	button_yes;
	private GUISkin	button_no;

	//Textures
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	//OtherComponents
	public bool isShown;
	
	//Rect
	private Rect rect;
	
	public UnlockCarDialog(){
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Unlock", typeof(Texture2D));
		bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
		button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
		button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin));
		
		// Centred once from the Screen size at construction.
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
		       
			// GUI.skin is global, so it is set before each button to pick that button's look.
			GUI.skin = button_yes;
		    if (GUI.Button(new Rect((Utils.getX(210)), Utils.getY(305), Utils.getX(button_yes.button.active.background.width)/1.2f, Utils.getY(button_yes.button.active.background.height)/1.2f), ""))
			{
				UnlockCar_Yes_OnClick();
		    }
			
			GUI.skin = button_no;
			// The No button mirrors Yes at x 440 instead of 210, also at 1/1.2 of its active
			// background size.
			if (GUI.Button(new Rect((Utils.getX(440)), Utils.getY(305), Utils.getX(button_no.button.active.background.width)/1.2f, Utils.getY(button_no.button.active.background.height)/1.2f), ""))
			{
				UnlockCar_No_OnClick();
			}
		}
	}
}
