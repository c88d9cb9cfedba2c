/*
 * Draws the end-of-level screen through immediate-mode GUI for an owner that calls Show, then
 * Update and OnGUI each frame, and raises events for its buttons. Show picks one of three dialog
 * images by crash code and, for code 1, may unlock the next level. It also fills the three star
 * slots. Update reveals star slots one by one and raises Audio_Star for earned stars. OnGUI draws
 * the stars, the level number, the buttons and values read from PlayerPrefs.
 */
using UnityEngine;

public class GameOverDialog 
{
	private GUISkin button_restart;
	private GUISkin button_mainmenu;
	private GUISkin button_next;
    private Texture2D dialog;
    private Texture2D caption;
    private Texture2D[] stars;
	private Texture2D star;
	
	public delegate void OnClickEvent();
	
	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;
    public event OnClickEvent Button_Next_OnClick;
    public event OnClickEvent Audio_Star;
	
    public bool isShown;
    private bool isGameOverWithCrash;
    private Rect rect;

	private Texture2D animation;
	private float starTimer;
	private float starsCounter;
	private float starGained;
	private float starGainedCounter;

	public GameOverDialog()
	{
		dialog = (Texture2D)Resources.Load("Game Over/gameover dialog", typeof(Texture2D));
		star = (Texture2D)Resources.Load("Game Over/texture_star2", typeof(Texture2D));

		button_restart = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Restart", typeof(GUISkin));
		button_mainmenu = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Home", typeof(GUISkin));
		button_next = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Next", typeof(GUISkin));
        // The extra 30 pixels lower the dialog from centre. The 30 is not scaled by Utils, unlike
        // the other terms.
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2, Screen.height / 2 - Utils.getY(dialog.height) / 2 + 30, Utils.getX(dialog.width), Utils.getY(dialog.height));
		
        button_next.label.fontSize = (int)Utils.getX(48f);
		button_restart.label.fontSize = (int)Utils.getX(22f);

        stars = new Texture2D[3];
	}
	
    /// <summary>
    /// stars must be between 0 and 3. A higher value overruns the three-slot array in ShowStars.
    /// </summary>
    public void Show(int crash, int stars)
	{
		// Ads show unless the stored preference equals 1.
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
		{
			Debug.Log("[gameover] AD showing");
			MoPubAds.showBanner ();
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}
        isShown = true;
        // Codes 0 and 2 hide the stars and the Next button. Any other code, including values not
        // handled below, is treated as a completion.
        if (crash == 0 || crash == 2)
			isGameOverWithCrash = true;
		else
			isGameOverWithCrash = false;

		starGained = stars;
		starGainedCounter = 0;

		if (crash == 0)
			dialog = (Texture2D)Resources.Load("Game Over/gameover dialog", typeof(Texture2D));

		else if (crash == 1)
		{
			dialog = (Texture2D)Resources.Load("Game Over/gamecomplete dialog", typeof(Texture2D));

			// Only the first finish of the newest level adds one to UnlockedLevel, so a replay
			// unlocks nothing; pref "A" equal to 15 blocks it.
			int unlockedLevel = PlayerPrefs.GetInt ("UnlockedLevel");
			// loadedLevel - 3 is the level number, so scene 7 is level 4. The same offset is used
			// for the label in OnGUI.
			if (unlockedLevel < Application.loadedLevel - 3)
				unlockedLevel ++;
			if(PlayerPrefs.GetInt("A")!= 15)
				PlayerPrefs.SetInt ("UnlockedLevel", unlockedLevel);

		}

		else if (crash == 2)
			dialog = (Texture2D)Resources.Load("Game Over/timeup dialog", typeof(Texture2D));
		
		starTimer = Time.time;
		// Starting at -1 means no star shows until Update's first tick, 0.5 s after Show.
		starsCounter = -1;
		ShowStars(stars);

	}
	
    public void Hide()
	{
        isShown = false;
	}

	/// <summary>
	/// Fills the first st slots with texture_star1 and the rest with texture_star2. For example, st
	/// = 2 gives star1, star1, star2.
	/// </summary>
	void ShowStars(int st)
	{
		int i = 0;
		for (; i < st; i ++)
		{
			stars[i] = (Texture2D)Resources.Load("Game Over/texture_star1", typeof(Texture2D));
		}
		
		for (; i < 3; i ++)
		{
			stars[i] = (Texture2D)Resources.Load("Game Over/texture_star2", typeof(Texture2D));
		}

	}


    /// <summary>
    /// Moves starsCounter through 0, 1 and 2, one step every 0.5 s, for completions only. With 2
    /// stars earned, the first two ticks raise Audio_Star and the third is silent.
    /// </summary>
    public void Update()
    {
		if (!this.isGameOverWithCrash)
		{
			if(Time.time - starTimer >= 0.5f && starsCounter < 2)
			{
				starTimer = Time.time;
				starsCounter ++;
				
				if(starGainedCounter < starGained)
					Audio_Star();
				
				starGainedCounter ++;
			}
		}
    }
	
	public void OnGUI()
	{
		if (this.isShown)
		{
			GUI.DrawTexture(rect, dialog);
			
			float startX = Utils.getX(250);
			
			if (this.isGameOverWithCrash == false)
			{
				Debug.Log("Level completed_1");

				// All three slots first get the texture_star2 image as a backdrop, sized like the
				// slot textures. The second loop then draws over the slots revealed so far.
				for(int i = 0; i < 3; i ++)
				{
					GUI.DrawTexture(new Rect(startX, Utils.getY (240) + 30, 
					                         Utils.getX(stars[i].width), 
					                         Utils.getY(stars[i].height )), star); 
					startX += Utils.getX (100);
				}

				startX = Utils.getX(250);
				
				for(int i = 0; i < 3; i ++)
				{
					if(i <= starsCounter)
						GUI.DrawTexture(new Rect(startX, Utils.getY (240) + 30, 
					                         Utils.getX(stars[i].width), 
					                         Utils.getY(stars[i].height )), stars[i]); 
					startX += Utils.getX (100);
				}

				GUI.skin = button_next;
				// Two-digit level numbers start 10 scaled pixels further left.
				if (Application.loadedLevel - 3 < 10)
					GUI.Label (new Rect (Utils.getX (310), rect.y + Utils.getY (6) - 2, Utils.getX (166), Utils.getY (105)), (Application.loadedLevel - 3) + string.Empty);

				else if (Application.loadedLevel - 3 >= 10)
					GUI.Label (new Rect (Utils.getX (300), rect.y + Utils.getY (6) - 2, Utils.getX (166), Utils.getY (105)), (Application.loadedLevel - 3) + string.Empty);
			}

			#region buttons

			GUI.skin = button_mainmenu;
			if (GUI.Button(new Rect(Utils.getX(220), Utils.getY(320) + 40, Utils.getX(button_mainmenu.button.active.background.width / 1.1f), Utils.getY(button_mainmenu.button.active.background.height / 1.1f)), string.Empty))
			{
                Button_MainMenu_OnClick();
            }

            // The starting 490 is always overwritten. Restart moves left to 350 only when a Next
            // button is drawn, which needs a completed level with loadedLevel below 17. Otherwise
            // it keeps 490.
            float restartPosition = 490f;
            if (isGameOverWithCrash == true)
            {
                Debug.Log("Level completed_2");
                restartPosition = Utils.getX(490f);
            }
            else
            {
                Debug.Log("Level completed_3");
                restartPosition = Utils.getX(350f);
                if(Application.loadedLevel < 17)
                {
                    GUI.skin = button_next;
                    if(GUI.Button(new Rect(Utils.getX(490), Utils.getY(320) + 40, Utils.getX(button_next.button.active.background.width / 1.1f), Utils.getY(button_next.button.active.background.height / 1.1f)), string.Empty))
			        {
				        this.Button_Next_OnClick();
			        }
                }
                else
                {
                    restartPosition = Utils.getX(490f);
                }
            }

            GUI.skin = button_restart;
            if (GUI.Button(new Rect(restartPosition, Utils.getY(320) + 40, Utils.getX(button_restart.button.active.background.width / 1.1f), Utils.getY(button_restart.button.active.background.height / 1.1f)), string.Empty))
            {
                Button_Restart_OnClick();
            }


			#endregion

			// Cash and coins are read under keys ending in loadedLevel - 4, one less than the
			// level number shown. For example, scene 7 shows level 4 and reads cash_level3.
			GUI.Label (new Rect (Utils.getX (250), Utils.getY (130)+35, 200, 100), (PlayerPrefs.GetInt ("cash_level" + (Application.loadedLevel - 4)) + string.Empty));
			GUI.Label (new Rect (Utils.getX (480), Utils.getY (130)+35, 200, 100), PlayerPrefs.GetString("time"));
			GUI.Label (new Rect (Utils.getX (350), Utils.getY (190)+35, 200, 100), (PlayerPrefs.GetInt ("coins_level" + (Application.loadedLevel - 4)) + string.Empty));
		}
	}
}
