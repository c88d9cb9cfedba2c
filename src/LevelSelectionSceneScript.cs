/*
 * Shows a vertically scrolling list of level thumbnails that the player can drag, tap to select,
 * and start if the level is unlocked. Start reads the unlocked count from PlayerPrefs, loads the
 * textures and lays out each thumbnail's resting y in py. Update turns mouse or first-touch input
 * into a live drag offset (offset_y). On release it adds that offset to py and hit-tests
 * rect_array. OnGUI draws at py plus offset_y and rewrites rect_array, so each hit test uses the
 * positions last drawn. While the locked-level dialog is shown, Update ignores input and OnGUI
 * disables every control except the dialog.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectionSceneScript : MonoBehaviour {	
	/// <summary>
	/// Sets how many thumbnails are loaded and how many lock icons exist (totalLevels minus
	/// unlockedLevels).
	/// </summary>
	private int totalLevels = 14;
	private Texture2D background1;
	private Texture2D background2;
	private Texture2D selected;
	private Texture2D texture_stats;
	private Texture2D selectedLevelbg;
	private Texture2D texture_star;
	private Rect starRect, selectedLevelbgRect;
	/// <summary>
	/// Resting y of each thumbnail in GUI coordinates; it changes only when a drag is released.
	/// </summary>
	private float[] py;
	private float y,x;
	private float offset_y;
	private Vector3 difference;
	private Vector3 startPosition;
	private Rect background1Rect, background2Rect, thumbnailRect, lockRect;
	private int selectedIndex, unlockedLevels;
	private List<Texture2D> level_array;
	private List<Texture2D> lock_array;
	private List<Rect> rect_array;
	public GUISkin skin_button_back;
	public GUISkin skin_button_play;
	public GUISkin font_levelselection;
	private LevelLockedDialog dialog;

	public AudioClip sound_touch;	
	
	// Use this for initialization
	void Start ()
	{
		dialog = new LevelLockedDialog();
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		
		// GetInt returns 0 both when the key is missing and when 0 is stored, so at least one
		// level always counts as unlocked.
		if(PlayerPrefs.GetInt("levels", 0)== 0){
			PlayerPrefs.SetInt("levels", 1);
		}
		
		// The number of levels unlocked
		unlockedLevels = PlayerPrefs.GetInt("levels");
		level_array=new List<Texture2D>();
		rect_array = new List<Rect>();
		lock_array= new List<Texture2D>();
		background1 = (Texture2D)Resources.Load("Level Selection/bg_levelselection_background1" , typeof(Texture2D));
		background2 = (Texture2D)Resources.Load("Level Selection/bg_levelselection_background2" , typeof(Texture2D));
		
		selected = (Texture2D)Resources.Load("Level Selection/Levels/01", typeof(Texture2D));
		selectedLevelbg = (Texture2D)Resources.Load("Level Selection/Screens/1", typeof(Texture2D));
		texture_stats = (Texture2D)Resources.Load("Level Selection/stats", typeof(Texture2D));
		texture_star = (Texture2D)Resources.Load("Level Selection/smallstar", typeof(Texture2D));
		
		font_levelselection = (GUISkin) Resources.Load("GUISkins/Level Selection/Font_LevelSelection" , typeof(GUISkin));
		// Scales the label font from a size of 22 on the 800-pixel-wide reference, e.g. 44 on a
		// 1600-pixel-wide screen.
		font_levelselection.label.fontSize = (int)getX(22);
		
		background1Rect = new Rect(0, 0, Screen.width, Screen.height);
		background2Rect = new Rect(0, 0, Utils.getX(background2.width), Utils.getY(background2.height));
		// Only x and size are fixed here; OnGUI sets y for each lock.
		lockRect = new Rect(Utils.getX(200), 0, Utils.getX(42)/1.5f, Utils.getX(51)/1.5f);
		// Right-aligned: x is the screen width minus the scaled panel width.
		selectedLevelbgRect = new Rect(Screen.width-Utils.getX(533),Utils.getY(100),Utils.getX(533),Utils.getY(399));
		starRect = new Rect(0, 0, getX(texture_star.width)/1.1f, getY(texture_star.height)/1.1f);
		thumbnailRect = new Rect(0, 0, getX(274), getY(60));
		
		// Load the textures for levels
		for(int i = 1 ; i <= totalLevels; i++){
			level_array.Add((Texture2D)Resources.Load("Level Selection/Levels/"+i  , typeof(Texture2D)));
		}
		
		// Load textures for lock
		for(int i = unlockedLevels+1; i <= totalLevels; i++){
			lock_array.Add((Texture2D)Resources.Load("lock"  , typeof(Texture2D)));
		}
		
		// Calculate the position of each level thumbnail
		py = new float[level_array.Count];
		// Thumbnails start at 140 and are spaced 60 apart on the 480-high reference. At that
		// height the last of the 14 sits at 140 + 13*60 = 920.
		y = getY(140);
		for(int i = 0; i < level_array.Count; i++){
			py[i] = y;
			rect_array.Add(new Rect(0, py[i],thumbnailRect.width, thumbnailRect.height));
			y += getY(60f);
		}
		// By default the first level 0 is selected
		selectedIndex = 0;
		x = 0;
		
		// Persists the default "levels" value written above.
		PlayerPrefs.Save();
	}
	
	private void Update(){
		// Input is ignored while the dialog is up, so taps on it cannot select thumbnails behind
		// it.
		if (dialog.isShown == false) {
			if(Input.GetMouseButtonDown(0) || isTouchDown()){
				startPosition=Input.mousePosition;		
			}
			if(Input.GetMouseButton(0) || isTouchMoved()){
				// Screen y grows upwards, so dragging up makes difference.y negative and moves
				// thumbnails up in GUI space.
				difference=startPosition-Input.mousePosition;		
				// There should no scrolling upwards beyond first thumbnail and downwards beyond last thumbnail
				if( difference.y+py[0] <= getY(145) && difference.y+py[py.Length-1] >= getY(370)){
					offset_y=difference.y;		
				}	
			}
			else if(Input.GetMouseButtonUp(0) || isTouchEnded()){		
				if(level_array.Count > 0){
					for(int i = 0; i < level_array.Count; i++){
						// Commits the drag, so the bounds check above works on cumulative scroll
						// positions.
						py[i]+=offset_y;
						Rect p = rect_array[i];
						// If any thumbnail is clicked then display basic progress along with time & places to retry for that particular level
						if(p.Contains(new Vector3(Input.mousePosition.x, Screen.height-Input.mousePosition.y, Input.mousePosition.z)) && Mathf.Abs(difference.y) < getY(2)){
							// The path is built as "0" followed by the one-based number, e.g. i =
							// 0 gives "Levels/01", the same texture Start loads by default.
							selected = (Texture2D)Resources.Load("Level Selection/Levels/0"+(i+1) , typeof(Texture2D));
							selectedLevelbg = (Texture2D)Resources.Load("Level Selection/Screens/"+(i+1) , typeof(Texture2D));
							selectedIndex = i;
							Play_ButtonClickSound();
						}
					}
				}
				// Resetting offset_y here stops OnGUI from adding the committed drag a second
				// time.
				offset_y = 0f;
				startPosition = Vector3.zero;		
			}	
		}	
	}
	void OnGUI(){		
		if (dialog.isShown) {
			GUI.enabled=false;
		}
		GUI.DrawTexture(selectedLevelbgRect, selectedLevelbg);
		GUI.DrawTexture(background1Rect, background1);
		for(int i = 0; i < level_array.Count; i++){
			GUI.DrawTexture(new Rect(x, py[i]+offset_y, thumbnailRect.width, thumbnailRect.height), level_array[i]);
			// Keeps the hit rectangles in step with the drawn positions, with x forced to 0.
			rect_array[i] = new Rect(0f, py[i]+offset_y, rect_array[i].width, rect_array[i].height);
		}       
		// Draws the highlight texture over the selected thumbnail's current rectangle.
		GUI.DrawTexture(rect_array[selectedIndex], selected);
		for(int i = 0; i < lock_array.Count; i++){
			// Lock i belongs to level index i + unlockedLevels, e.g. with 3 unlocked, lock 0
			// covers index 3 (the fourth level).
			lockRect.y = rect_array[i+unlockedLevels].y+Utils.getY(10);
			GUI.DrawTexture(lockRect, lock_array[i]);
		}     
		GUI.DrawTexture(background2Rect, background2);
		// Back button, press back to go back to menu screen
		GUI.skin=skin_button_back;
		if( GUI.Button(new Rect(getX(390) , Screen.height-getY(70) ,getX(skin_button_back.button.normal.background.width)/1.3f , getY(skin_button_back.button.normal.background.height)/1.2f), string.Empty ))
		{
			Play_ButtonClickSound();
			Application.LoadLevel(0);
		}
		// levels  button, press levels button to go to another scene(gameplay scene)
		GUI.skin=skin_button_play;
		// The button size comes from the skin's background texture, scaled to the screen.
		if( GUI.Button(new Rect(getX(590), Screen.height-getY(70), getX(skin_button_play.button.normal.background.width)/1.3f, getY(skin_button_play.button.normal.background.height)/1.3f), string.Empty )){
			Debug.Log(selectedIndex+"   "+unlockedLevels);
			Play_ButtonClickSound();
			// Only levels which are currently unlocked are allowed to plat
			if(selectedIndex < unlockedLevels){
				// "level" stores selectedIndex + 1, so the first level stores 1.
				PlayerPrefs.SetInt("level",selectedIndex+1);
				PlayerPrefs.Save();
				Application.LoadLevel(2);
			}else{
				dialog.Show();
			}
		}
		// Display the current level progress
		if(selectedIndex < unlockedLevels){
			GUI.skin = font_levelselection;
			GUI.BeginGroup(new Rect(getX(340), getY(130), getX(texture_stats.width), getY(texture_stats.height)));
			GUI.DrawTexture(new Rect(getX(0), getY(0), getX(texture_stats.width), getY(texture_stats.height)), texture_stats);
			// The stats keys use the zero-based index, e.g. "time_level0" for the first level.
			GUI.Label(new Rect(getX(180),getY(55),200,100),""+PlayerPrefs.GetInt("time_level"+selectedIndex,0)+" Sec");
			GUI.Label(new Rect(getX(190),getY(85),200,100),""+PlayerPrefs.GetInt("cash_level"+selectedIndex,0));
			// A missing key gives 0, so no stars are drawn.
			int star = PlayerPrefs.GetInt("level_star"+selectedIndex);
			float startX = getX(74);
			// Stars are placed 74 reference units apart, starting at 74, inside the stats group.
			for(int i = 0; i < star; i++){
				starRect.x = startX;
				starRect.y = getY(150);
				GUI.DrawTexture(starRect, texture_star);
				startX += getX(74);
			}
			GUI.EndGroup();
		}

		if (dialog.isShown) {
			// GUI is re-enabled before the dialog is drawn, so only the dialog stays interactive.
			GUI.enabled=true;
			dialog.OnGUI();
		}
	}
	
	private float getX(float valX){
		// Maps an x on the 800-wide reference to screen pixels, e.g. 400 becomes 640 on a
		// 1280-wide screen.
		float x = (valX/800)*100;
		return (x/100) * Screen.width;
	}
	private float getY(float valY){
		float y = (valY/480)*100;
		return (y/100) * Screen.height;
	}
	private bool isTouchDown(){
		// Touch is used for tablets & mobiles
		if (Input.touchCount > 0) {
			// Only the first touch is checked, and the same holds for the two helpers below.
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				return true;
			}
		}
		return false;
	}
	private bool isTouchMoved(){
		
		// Touch is used for tablets & mobiles
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				return true;
			}
		}
		return false;
	}
	private bool isTouchEnded(){
		
		// Touch is used for tablets & mobiles
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				return true;
			}	
		}
		return false;
	}
	
	void Play_ButtonClickSound(){
		audio.PlayOneShot(sound_touch);
	}
}
