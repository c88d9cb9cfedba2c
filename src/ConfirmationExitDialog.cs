/*
 * Draws a centred exit-confirmation image with a Yes and a No button through immediate-mode GUI,
 * and raises one event per button. The class is not a component, so its owner calls Show or Hide
 * to toggle isShown and forwards its own OnGUI to this OnGUI on every GUI event. Handlers must be
 * attached to both events before the dialog is shown, because a click invokes them directly.
 */
using UnityEngine;

public class ConfirmationExitDialog 
{
	private GUISkin button_yes;
	private GUISkin button_no;
    private Texture2D dialog;
	
	public delegate void OnClickEvent();

	public event OnClickEvent Exit_Button_Yes_OnClick;
	public event OnClickEvent Exit_Button_No_OnClick;

    public bool isShown;
    private Rect rect;
	
	public ConfirmationExitDialog()
	{
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Exit", typeof(Texture2D));
        button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
        button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin));
        // Centres the dialog by taking half its scaled size off the screen centre. It is computed
        // once here, so a later change of screen size leaves it where it was.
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
        // Depth 1 draws this dialog beneath GUI drawn at a lower depth.
        GUI.depth = 1;
        if (isShown)
		{
            GUI.DrawTexture(rect, dialog);
			
			GUI.skin = button_yes;
            if (GUI.Button(new Rect(Utils.getX(200), Utils.getY(300), Utils.getX(button_yes.button.active.background.width) / 1.2f, Utils.getY(button_yes.button.active.background.height) / 1.2f), string.Empty))
            {
                Exit_Button_Yes_OnClick();
				
            }
			
			GUI.skin = button_no;
            // The No button also takes its size from the Yes skin's texture, so both buttons come
            // out equal in size.
            if (GUI.Button(new Rect(Utils.getX(450), Utils.getY(300), Utils.getX(button_yes.button.active.background.width) / 1.2f, Utils.getY(button_yes.button.active.background.height) / 1.2f), string.Empty))
            {
                Exit_Button_No_OnClick();
            }
		}
	}
}
