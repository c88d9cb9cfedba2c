using UnityEngine;

/// <summary>
/// Main menu. Shows MoPub ads unless removal was bought, offers buying and restoring ad removal,
/// and shows the rate dialog on a counter.
/// </summary>
public class MainMenuSceneScript : MonoBehaviour {
	
	private RateUsDialog rateusDialog;
	public Texture2D background_mainMenu,mainMenu_logo;
	public GUISkin skin_mainmenu_music, skin_mainmenu_sound, skin_mainmenu_play, skin_mainmenu_coinshop, skin_mainmenu_help,skin_mainmenu_more,skin_mainmenu_topapps,skin_mainmenu_feedback;
	public GUISkin skin_mainmenu_removeads, skin_mainmenu_restore;
	bool trig;
	private float time;
	public AudioClip sound_touch;	
	
	//for star function
	public Texture2D light1;
	// Use this for initialization
	void Start ()
	{
		// A missing remove-ads pref reads 0, so ads are on by default. Only the value 1 turns them
		// off.
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {		
			MoPubAds.initBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.MoPubAdPositionBottomCenter);
			MoPubAds.showBanner ();
			MoPubAds.loadAd (MoPubAds._interstitialOnSelectionId);
		}		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// Show the rate us dialog when the counter reaches 3; -1 means the user has already rated
		rateusDialog = null;
		if (PlayerPrefs.GetInt ("rateus", 0) == 3 && PlayerPrefs.GetInt ("rateus", 0) != -1) {
			// The counter goes back to 0 when the dialog appears, so it shows again only once the
			// counter climbs back to 3. A value of -1 never equals 3.
			PlayerPrefs.SetInt ("rateus", 0);
			rateusDialog = new RateUsDialog ();
			rateusDialog.RateUs_Button_Later_OnClick += RateUs_Button_Later_OnClick;
			rateusDialog.RateUs_Button_Sure_OnClick += RateUs_Button_Sure_OnClick;
			rateusDialog.Show ();
			time = Time.time;
		}
		
		// Check the current music setting
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load (" MainMenu/sound1", typeof(Texture2D));
			skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load (" MainMenu/sound1", typeof(Texture2D));
		} else {
			skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load ("Score Board/score_sound1", typeof(Texture2D));
			skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load ("Score Board/score_sound1", typeof(Texture2D));
		}
		// Check the current sound status
		if (PlayerPrefs.GetInt ("sound", 1) == 1) {
			skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load ("Score Board/score_sound1", typeof(Texture2D));
			skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load ("Score Board/score_sound1", typeof(Texture2D));
		} else {
			skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load (" MainMenu/sound1", typeof(Texture2D));
			skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load (" MainMenu/sound1", typeof(Texture2D));
		}
		
		GoogleAnalyticsV4.getInstance ().LogScreen ("Menu Scene");
	}
	
	/**
	 * Set Store Event Listeners
	 */
	private void OnEnable ()
	{
		// The handler is removed in OnDisable, so a disabled or destroyed menu does not receive
		// purchase events.
		IAPPlugin.onPurchaseSuccessfullEvent += StoreSuccessfullEventListener;
	}
	
	private void OnDisable ()
	{
		// Perform some cleanup with the plugin
		IAPPlugin.onPurchaseSuccessfullEvent -= StoreSuccessfullEventListener;
	}
	
	// Handle the Button pressed event
	void Update ()
	{
		// On Android the back key arrives as KeyCode.Escape.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Application.LoadLevel ("exit");
		}		
	}
	/*
	 * Buy product as soon as button is pressed without dialog
	 */
	public void removeAds_OnClickListener ()
	{
		// Check if the banner can be removed or not, if it is already removed then dont buy again
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) == 0) {
			Debug.Log ("Remove Ads called");
			IAPPlugin.BuyProduct (GameConstants.string_Tag_For_InApp_Remove_Ads_Preference);
		}
	}
	
	public void restore_OnClickListener ()
	{
		// If no roduct has been purchased then only restore
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) == 0) {
			Debug.Log ("restore called");
			IAPPlugin.RestorePurchases ();
		}
	}
	
	/// <summary>
	/// Only the remove-ads product is handled. Saving 1 means the next Start skips ads and OnGUI
	/// hides the buy button.
	/// </summary>
	public void StoreSuccessfullEventListener (string sku_Id)
	{
		// Product has been purchased
		if (sku_Id == GameConstants.string_Tag_For_InApp_Remove_Ads_Preference) {
			Debug.Log ("StoreSuccessfullEventListener" + PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag));
			PlayerPrefs.SetInt (GameConstants.remove_Ads_Preference_Tag, 1);
			MoPubAds.destroyBanner ();
			PlayerPrefs.Save ();
			GUI.skin = skin_mainmenu_removeads;
			if (GUI.Button (new Rect (Utils.getX (1450), Utils.getY (4000), Utils.getX (196), Utils.getY (80)), " ")) {
			}
		}
		
	}
	
	void OnGUI ()
	{	

		// Menu buttons are disabled while the rate dialog is open, then re-enabled below so the
		// dialog itself stays clickable.
		if (rateusDialog != null && rateusDialog.isShown) {
			GUI.enabled = false;
		}
		
		// Scene setup
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background_mainMenu);	
		GUI.DrawTexture (new Rect (Utils.getX (250), Utils.getY (100), Utils.getX (mainMenu_logo.width), Utils.getY (mainMenu_logo.height)), mainMenu_logo);
		
		// play button, press play button to go another scene(level selection scene)
		GUI.skin = skin_mainmenu_play;
		if (GUI.Button (new Rect (Utils.getX (10), Utils.getY (220), Utils.getX (199), Utils.getY (54)), string.Empty)) {
			Play_ButtonClickSound ();
			Application.LoadLevel ("Level Selection");
		}
		// coinshop button, it is used to switch to coin shop scene
		GUI.skin = skin_mainmenu_coinshop;
		if (GUI.Button (new Rect (Utils.getX (10), Utils.getY (293), Utils.getX (196), Utils.getY (42)), string.Empty)) {
			Play_ButtonClickSound ();		
			Application.LoadLevel (3);
		}
		
		// more_app button, it is used to go to amazon store
		GUI.skin = skin_mainmenu_more;
		if (GUI.Button (new Rect (Utils.getX (10), Utils.getY (353), Utils.getX (196), Utils.getY (42)), " ")) {
			Play_ButtonClickSound ();
			AGameUtils.moreAppsLink ();
		}
		
		// removeAds button
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {
			GUI.skin = skin_mainmenu_removeads;
			if (GUI.Button (new Rect (Utils.getX (450), Utils.getY (300), Utils.getX (218), Utils.getY (65)), " ")) {
				Play_ButtonClickSound ();
				removeAds_OnClickListener ();
			}
		}
		
		// Restore button
		GUI.skin = skin_mainmenu_restore;
		if (GUI.Button (new Rect (Utils.getX (490), Utils.getY (380), Utils.getX (128), Utils.getY (48)), " ")) {
			Play_ButtonClickSound ();
			restore_OnClickListener ();
		}
			
		if (rateusDialog != null && rateusDialog.isShown) {
			GUI.enabled = true;
			rateusDialog.OnGUI ();
		}		
	}
	
	//click sound
	void Play_ButtonClickSound ()
	{
		audio.PlayOneShot (sound_touch);
	}
	
	private void RateUs_Button_Sure_OnClick ()
	{
		// -1 marks the user as having rated, so the counter check in Start can no longer match.
		PlayerPrefs.SetInt ("rateus", -1);
		PlayerPrefs.Save ();
		rateusDialog.Hide ();
		Play_ButtonClickSound ();		
		AGameUtils.rateUsLink ();
		
	}	
	/// <summary>
	/// "Later" leaves the counter at 0, so the dialog returns after the counter reaches 3 again.
	/// </summary>
	private void RateUs_Button_Later_OnClick ()
	{
		rateusDialog.Hide ();
		Play_ButtonClickSound ();
	}
}
