/*
 * Draws a centred pause image with Main Menu, Restart and Resume buttons, left to right at scaled
 * X 200, 340 and 480, through immediate-mode GUI. Each button raises its own event. The class is
 * not a component, so its owner toggles isShown with Show or Hide and calls OnGUI from its own
 * OnGUI. Clicking does not hide the dialog; the handlers decide that. All three events need
 * handlers before the dialog is shown, because a click invokes them directly.
 */
using UnityEngine;

public class GamePauseDialog
{
	private GUISkin button_restart;
	private GUISkin button_mainmenu;
	private GUISkin button_resume;
    private Texture2D dialog;
	
	public delegate void OnClickEvent();

    public event OnClickEvent Button_Restart_OnClick;
    public event OnClickEvent Button_MainMenu_OnClick;
    public event OnClickEvent Button_Resume_OnClick;

    public bool isShown;
    private Rect rect;
	
	public GamePauseDialog()
	{
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Pause", typeof(Texture2D));
		button_restart = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Restart", typeof(GUISkin));
        button_mainmenu = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Home", typeof(GUISkin));
		button_resume = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Resume", typeof(GUISkin));
        // The position is computed once from the screen size at the moment the object is built.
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
        if (isShown)
		{
            GUI.DrawTexture(rect, dialog);

			GUI.skin = button_mainmenu;
            // Each button is sized at the scaled size of its skin's active texture divided by 1.2.
            if (GUI.Button(new Rect(Utils.getX(200), Utils.getY(300), Utils.getX(button_mainmenu.button.active.background.width) / 1.2f, Utils.getY(button_mainmenu.button.active.background.height) / 1.2f), string.Empty))
            {
				this.Button_MainMenu_OnClick();
            }
			
			GUI.skin = button_restart;
            if (GUI.Button(new Rect(Utils.getX(340), Utils.getY(300), Utils.getX(button_restart.button.active.background.width) / 1.2f, Utils.getY(button_restart.button.active.background.height) / 1.2f), string.Empty))
			{
				this.Button_Restart_OnClick();
			}
			
			GUI.skin = button_resume;
            if (GUI.Button(new Rect(Utils.getX(480), Utils.getY(300), Utils.getX(button_resume.button.active.background.width) / 1.2f, Utils.getY(button_resume.button.active.background.height) / 1.2f), string.Empty))
			{
				this.Button_Resume_OnClick();
			}
		}
	}
}
