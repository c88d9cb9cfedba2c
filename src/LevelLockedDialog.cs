/*
 * Shows a level-locked notice over a full-screen image drawn from bg_transparent, with a single OK
 * button. The owner toggles isShown with Show or Hide and calls OnGUI each GUI event. Unlike the
 * other dialogs, this one raises no event.
 */
using UnityEngine;

public class LevelLockedDialog
{
    private GUISkin button_sure;
    private Texture2D dialog;
	private Texture2D bg_transparent;

    public bool isShown;
    private Rect rect;

	public LevelLockedDialog()
	{
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Level_Locked", typeof(Texture2D));
		bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));

        button_sure = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin));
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
			// The full-screen image is drawn first so the dialog sits above it.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            GUI.DrawTexture(rect, dialog);

            GUI.skin = button_sure;
			if (GUI.Button(new Rect(Utils.getX(310), Utils.getY(305), Utils.getX(button_sure.button.active.background.width) / 1.2f, Utils.getY(button_sure.button.active.background.height) / 1.2f), string.Empty))
            {
                // The OK button closes the dialog itself; nothing outside learns of the click.
                this.Hide();
                Debug.Log("HIDE");
            }
		}
	}
}
