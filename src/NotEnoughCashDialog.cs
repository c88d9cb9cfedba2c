/*
 * Tells the player they lack cash, over a full-screen image from bg_transparent, with one OK
 * button. The owner toggles isShown and calls OnGUI each GUI event. A click closes the dialog and
 * raises NoCash_Button_Ok_OnClick, which needs a handler before the dialog is shown.
 */
using UnityEngine;

public class NotEnoughCashDialog 
{
    private GUISkin button_sure;
    private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public delegate void OnClickEvent();
	
    public event OnClickEvent NoCash_Button_Ok_OnClick;

    public bool isShown;
    private Rect rect;

    public NotEnoughCashDialog()
	{
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Not_Enough_Cash", typeof(Texture2D));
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
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            GUI.DrawTexture(rect, dialog);

            GUI.skin = button_sure;
            if (GUI.Button(new Rect(Utils.getX(335), Utils.getY(305), Utils.getX(button_sure.button.active.background.width) / 1.2f, Utils.getY(button_sure.button.active.background.height) / 1.2f), string.Empty))
            {
                // Hiding before the event is raised lets a handler call Show to reopen the dialog
                // without the Hide undoing it.
                this.Hide();
                this.NoCash_Button_Ok_OnClick();
            }
		}
	}
}
