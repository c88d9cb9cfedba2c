/*
 * Draws the gameplay overlay with Unity's immediate-mode GUI: a pause button and two field
 * textures, all loaded from Resources in the constructor. An owner must call OnGUI on every GUI
 * pass. A pause click is forwarded through MainMenu_Button_Pause_OnClick, which is invoked without
 * a null check, so a handler must be attached first.
 */
using UnityEngine;

public class GameGUI
{		
	//Actions
	public delegate void OnClickEvent();
	
	public  event OnClickEvent 	MainMenu_Button_Pause_OnClick;

	//GameObject
	public GUISkin skin_gameplay_button_pause;
    public Texture2D texture_gameplay_field_coin;
    public Texture2D texture_gameplay_field_cash;

	//Other Components
	public int timer_offsetX;
	
	public GameGUI(){
		skin_gameplay_button_pause = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Pause", typeof(GUISkin));
		texture_gameplay_field_coin = (Texture2D)Resources.Load("GamePlay/field_coin", typeof(Texture2D));
		texture_gameplay_field_cash = (Texture2D)Resources.Load("GamePlay/field_score", typeof(Texture2D));
	}
	
	/// <summary>
	/// GUI.enabled is global state, so the pause button is greyed out while the game is paused or
	/// over, and it is set back to true at the end so controls drawn later are not left disabled.
	/// </summary>
	public void OnGUI(){
		// Buttons
		if( GamePlayScript.isGamePaused || GamePlayScript.isGameOver ){
			GUI.enabled = false;
		}else{
			GUI.enabled = true;
		}
		//Pause
		if( DrawButton(Utils.getX(710),Utils.getY(15), skin_gameplay_button_pause, Utils.getX(10), Utils.getY(10)) ){
			MainMenu_Button_Pause_OnClick();
		}
		
		// TEXTURES
        DrawBackground(Utils.getX(0), Utils.getY(40), texture_gameplay_field_cash,-5,-5);
		DrawBackground(Utils.getX(0), Utils.getY(100), texture_gameplay_field_coin,-5,-5);
				
		GUI.enabled = true;
	}
	  
	private bool DrawButton(float x, float y, GUISkin skin_){
		GUI.skin = skin_;
		return GUI.Button(new Rect(x, y, skin_.button.normal.background.width, skin_.button.normal.background.height), "");
	} 
	
	private void DrawBackground(float x, float y, Texture2D texture_){
		GUI.DrawTexture(new Rect(x, y, texture_.width, texture_.height), texture_);
	}


    /// <summary>
    /// Percentage offsets here are added after Utils.getX/getY is applied, while DrawBackground
    /// adds them before.
    /// </summary>
    private bool DrawButton(float x, float y, GUISkin skin_, float offsetX, float offsetY)
    {
        offsetX = skin_.button.normal.background.width * (offsetX / 100);//converting to percentage
        offsetY = skin_.button.normal.background.height * (offsetY / 100);//converting to percentage

        // GUI.Button reads the current GUI.skin, so the skin must be set before the call, and it
        // stays set for later controls.
        GUI.skin = skin_;
        return GUI.Button(new Rect(x, y, Utils.getX(skin_.button.normal.background.width) + offsetX, Utils.getY(skin_.button.normal.background.height) + offsetY), "");
    } 
    private void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY)
    {
        offsetX = texture_.width * (offsetX / 100);//converting to percentage
        offsetY = texture_.height * (offsetY / 100);//converting to percentage
		GUI.DrawTexture(new Rect(x, y, Utils.getX(texture_.width + offsetX), Utils.getY(texture_.height + offsetY)), texture_);
	}
}
