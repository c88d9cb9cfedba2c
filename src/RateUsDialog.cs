/*
 * Draws a rate-us prompt while isShown is true: a full-screen backdrop, a centred dialog and Sure
 * and Not now buttons. Clicks are only forwarded through the two events. The dialog never hides
 * itself, so a subscriber must call Hide. Both events are invoked without null checks, so handlers
 * must be attached before Show.
 */
using UnityEngine;

public class RateUsDialog
{	
	//Actions
	public delegate void OnClickEvent();
    public  event OnClickEvent RateUs_Button_Sure_OnClick;
    public  event OnClickEvent RateUs_Button_Later_OnClick;
	
	//GameObjects
	private GUISkin	button_sure;
	private GUISkin	button_notNow;

	//Textures
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	//OtherComponents
	public bool isShown;
	
	//Rect
	private Rect rect;
	
	public RateUsDialog(){
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Rateus", typeof(Texture2D));
		bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        button_sure = (GUISkin)Resources.Load("GUISkins/RateUs/Button_Sure", typeof(GUISkin));
        button_notNow = (GUISkin)Resources.Load("GUISkins/RateUs/Button_NotNow", typeof(GUISkin));
		
		// The dialog rect is fixed at construction and centred by subtracting half the scaled
		// dialog size from the screen midpoint.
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
		       
			// The skin is switched before each button, because GUI.Button draws with whatever
			// GUI.skin is current.
			GUI.skin = button_sure;
		    if (GUI.Button(new Rect((Utils.getX(205)), Utils.getY(300), Utils.getX(button_sure.button.active.background.width)/1.2f, Utils.getY(button_sure.button.active.background.height)/1.2f), ""))
			{
				RateUs_Button_Sure_OnClick();
		    }
			
			GUI.skin = button_notNow;
			// Both buttons share the same row and the same 1/1.2 size factor, and sit apart only
			// by their x positions, 205 and 430.
			if (GUI.Button(new Rect((Utils.getX(430)), Utils.getY(300), Utils.getX(button_notNow.button.active.background.width)/1.2f, Utils.getY(button_notNow.button.active.background.height)/1.2f), ""))
			{
				RateUs_Button_Later_OnClick();
			}
		}
	}
}
