/*
 * Draws a centred restart-confirmation image with a Yes and a No button through immediate-mode
 * GUI, and raises one event per button. The class is not a component, so its owner calls Show or
 * Hide to set isShown and forwards its own OnGUI here on every GUI event. Handlers must be
 * attached to both events before the dialog is shown, because a click invokes them directly.
 */
using UnityEngine;

public class ConfirmationRestartDialog 
{
	private GUISkin button_yes;
	private GUISkin button_no;
    private Texture2D dialog;
	
	public delegate void OnClickEvent();

	public event OnClickEvent Restart_Button_Yes_OnClick;
	public event OnClickEvent Restart_Button_No_OnClick;

    public bool isShown;
    private Rect rect;

	public ConfirmationRestartDialog()
	{
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Restart", typeof(Texture2D));
		button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
		button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin));
        // The position is fixed when the object is built; a later change of screen size does not
        // move the dialog.
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2, Screen.height / 2 - Utils.getY(dialog.height) / 2, Utils.getX(dialog.width), Utils.getY(dialog.height));
	}

    public void Show()
	{
        isShown = true;
	}
	
    public void Hide()
	{
        isShown = false;
	}
	
	public void OnGUI()
	{
        GUI.depth = 1;
        if (isShown)
		{
            GUI.DrawTexture(rect, dialog);

			#region buttons
			
			GUI.skin = button_yes;
            if (GUI.Button(new Rect(Utils.getX(200), Utils.getY(300f), Utils.getX(button_yes.button.active.background.width) / 1.2f, Utils.getY(button_yes.button.active.background.height) / 1.2f), string.Empty))
            {
                Restart_Button_Yes_OnClick();
            }
			
			GUI.skin = button_no;
            // This No button sits at 400, where the exit dialog's sits at 450. It is sized from
            // the Yes skin, like the Yes button.
            if (GUI.Button(new Rect(Utils.getX(400), Utils.getY(300f), Utils.getX(button_yes.button.active.background.width) / 1.2f, Utils.getY(button_yes.button.active.background.height) / 1.2f), string.Empty))
			{
                Restart_Button_No_OnClick();
			}
            
            #endregion


		}
	}
}
