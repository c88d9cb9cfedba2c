/*
 * Offers more coins or a later choice when the player lacks coins. It draws a full-screen image
 * from bg_transparent, then the dialog with Later on the left and Get More Coins on the right. The
 * owner toggles isShown and calls OnGUI each GUI event. Neither button hides the dialog, so the
 * handlers of both events must call Hide when they want it closed. Both events need handlers,
 * since clicks invoke them directly.
 */
using UnityEngine;

public class NoCoinsDialog
{
    private GUISkin button_morecoins;
    private GUISkin button_later;
    private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public delegate void OnClickEvent();
	
	public event OnClickEvent NoCoins_Button_Morecoins_OnClick;
    public event OnClickEvent NoCoins_Button_Later_OnClick;

    public bool isShown;
    private Rect rect;

	public NoCoinsDialog()
	{
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_NoCoins", typeof(Texture2D));
		bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));

        button_morecoins = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_GetMoreCoins", typeof(GUISkin));
        button_later = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_Later", typeof(GUISkin));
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
			// GUI.enabled is shared GUI state, so this re-enables the buttons even if the caller
			// disabled GUI before calling, and it leaves GUI enabled for whatever draws next.
			GUI.enabled = true;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            GUI.DrawTexture(rect, dialog);
			
			GUI.skin = button_morecoins;
            // The right-hand button is for more coins and the left-hand one, at 210, for later.
            if (GUI.Button(new Rect(Utils.getX(440), Utils.getY(305), Utils.getX(button_morecoins.button.active.background.width) / 1.2f, Utils.getY(button_morecoins.button.active.background.height) / 1.2f), string.Empty))
            {
                this.NoCoins_Button_Morecoins_OnClick();
            }
			
            GUI.skin = button_later;
            if (GUI.Button(new Rect(Utils.getX(210), Utils.getY(305), Utils.getX(button_later.button.active.background.width) / 1.2f, Utils.getY(button_later.button.active.background.height) / 1.2f), string.Empty))
			{
                this.NoCoins_Button_Later_OnClick();
			}
		}
	}

}
