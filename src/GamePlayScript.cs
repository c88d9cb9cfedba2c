/*
 * Runs one driving level. Start shows only the car whose name matches the stored selection, points
 * the camera follower at it, builds a GameTimer clone limited to four times the level's worst
 * time, and hooks every dialog's button events to handlers here. A label slide-in then runs, and
 * its iTween callbacks f1 and f2 start the car and the clock. The flags isGameOver, isGamePaused
 * and isCrashed and the life count are public static, so other scripts such as GameTimer read
 * them. GameTimer sets isGameOver itself and sends SetGameOverWithCrash(2) to the object tagged
 * GamePlay, where the run is scored and its cash, unlocked levels, best times, stars and coin
 * boxes are saved to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class GamePlayScript : MonoBehaviour {

	private int totalCars = 5;	
	public GameObject[] cars;
	public GameGUI gameGUI;
	
	private GameTimer gameTimer;
	
	private GameObject prefab_timer;
	private GameObject prefab_game_timer;
	
	private GUISkin skin_font;
	
	/// <summary>
	/// Static, so these values outlive a scene reload; ResetGame puts all three back to false
	/// during each Start.
	/// </summary>
	public static bool isGameOver = false;
	public static bool isGamePaused = false;
	public static bool isCrashed = false;
	
	private GameObject selectedCar;
	private SmoothFollow smoothFollowScript;
	private ArrayList cars_array;
	
	private int totalcash = 0;
	private int totalcoins = 0;
	private int highscore = 0;
	
	/// <summary>
	/// Start sets this only for scene indexes 9 to 23; other levels keep whatever value is left
	/// over.
	/// </summary>
	public static int life = 5;
	private int level = 0;
	
	private bool isGameStarted = false;
	
	private GamePauseDialog pauseDialog;
	private GameOverDialog gameOverDialog;
	private ConfirmationExitDialog exitDialog;
	private ConfirmationRestartDialog restartDialog;
	
	private SpritesheetAnimation lifebar;
	
	private Texture2D bg_transparent;
	private GameObject loading;
	
	 private AudioClip sound_ignition;
	 private AudioClip sound_win;
	 private AudioClip sound_fail;
	 private AudioClip sound_star;
	 private AudioClip sound_touch;
	
	/// <summary>
	/// Score from SetGameOverWithCrash; a finish adds ten times this to the saved cash.
	/// </summary>
	private int formula;
	
	/// <summary>
	/// Indexed by loadedLevel - 4, so scene 4 reads slot 0 and scene 23 reads slot 19; any other
	/// scene index falls outside these 20-entry tables.
	/// </summary>
	private int[] Level_BestTime;
	private int[] Level_WorstTime;
	private int[] CoinDelay_Array;
	
	private Texture2D levelName;
	
	private GameObject coin; 
	
	private CoinScript coinScript; 
	
	private GameObject label;
	
	/// <summary>
	/// Runs at the end of Start, so totalcash ends up as the saved "cash" value, replacing the
	/// "score" value read earlier in Start.
	/// </summary>
	private void ResetGame(){
		isGameOver = false;
		isGamePaused = false;
		isCrashed = false;
		
		totalcash = PlayerPrefs.GetInt("cash",0);
		totalcoins = 0;
		
		gameTimer.Resume();
		
		isGameStarted = false;
	}
	void Start () {
		MoPubAds.hideBanner();
		
		level = Application.loadedLevel;
		
		label=GameObject.Find("Label");
		GUITexture label1 = (GUITexture) label.GetComponent (typeof(GUITexture));
		// Name textures are numbered from loadedLevel - 3, so scene 4 loads Names/l1.
		label1.texture=((Texture2D) Resources.Load("Names/l"+(level-3),typeof(Texture2D)));
		
		Level_BestTime  = new int[] {15,26,26,26,36,21,30,32,45,48,27,28,35,34,60,60,35,35,60,60};
		Level_WorstTime = new int[] {30,30,30,30,50,40,60,50,60,70,40,40,60,60,120,120,60,60,120,120};
		CoinDelay_Array = new int[] {10,10,10,10,10,15,22,22,25,28,20,15,15,30,30,35,15,15,15,15};
		
		levelName = (Texture2D) Resources.Load("Names/l"+(level-3),typeof(Texture2D));
		
		string selectedCarName = PlayerPrefs.GetString("selected_car");
		
		Screen.orientation = ScreenOrientation.Landscape;
		
		
		// The stored limit is four times the worst time: scene 9 reads slot 5 (40) and stores 160.
		PlayerPrefs.SetFloat("gametime", 4 * Level_WorstTime[level-4]);
		
		sound_ignition = (AudioClip) Resources.Load("Sounds/car1",typeof(AudioClip));
		sound_win = (AudioClip) Resources.Load("Sounds/win",typeof(AudioClip));
		sound_fail = (AudioClip) Resources.Load("Sounds/fail",typeof(AudioClip));
		sound_star = (AudioClip) Resources.Load("Sounds/star",typeof(AudioClip));
		sound_touch = (AudioClip) Resources.Load("Sounds/click",typeof(AudioClip));
		
		loading = GameObject.FindGameObjectWithTag("Loading");
		loading.SetActive(false);
		
		// Every car whose name differs is switched off; selected_car must match one entry, or
		// selectedCar stays null when it is used below.
		foreach(GameObject car in cars){
			
			if(car.name == selectedCarName){
				selectedCar = car;
			}else{
				car.SetActive(false);
			}
			
		}
		selectedCar.SetActive(true);

		smoothFollowScript = (SmoothFollow) this.transform.gameObject.GetComponent("SmoothFollow");
        smoothFollowScript.SetTarget(selectedCar.transform);
		
		// Gives the PlayOneShot calls in this class an AudioSource to play through.
		this.transform.gameObject.AddComponent(typeof(AudioSource));
		
		cars_array = new ArrayList();
		
		
		totalcash = PlayerPrefs.GetInt("score", 0);
		totalcoins = 0;
		
		PlayerPrefs.SetInt("car1", 1);
		
		// Templates that CreateTimer and CreateGameTimer clone with Instantiate.
		prefab_timer = new GameObject("Timer");
		prefab_timer.AddComponent<Timer>();
		
		prefab_game_timer = new GameObject("GameTimer");
		prefab_game_timer.AddComponent<GameTimer>();
		
		gameTimer = CreateGameTimer(4 * Level_WorstTime[level-4]);
		
		// Switched off once the game timer clone exists, so the template's own GameTimer stops
		// drawing a second bar and running its own timeout check.
		prefab_game_timer.SetActive(false);
		prefab_timer.SetActive(false);
		
		gameGUI = new GameGUI();
		gameGUI.MainMenu_Button_Pause_OnClick += new GameGUI.OnClickEvent(this.MainMenu_Button_Pause_OnClick);
		
		gameOverDialog = new GameOverDialog();
		gameOverDialog.Button_Restart_OnClick += new GameOverDialog.OnClickEvent(this.Button_Restart_OnClick);
		gameOverDialog.Button_MainMenu_OnClick += new GameOverDialog.OnClickEvent(this.Button_MainMenu_OnClick);
		gameOverDialog.Button_Next_OnClick += new GameOverDialog.OnClickEvent(this.Button_Next_OnClick);
		gameOverDialog.Audio_Star += new GameOverDialog.OnClickEvent(this.Audio_Star);

		pauseDialog = new GamePauseDialog();
		pauseDialog.Button_Restart_OnClick += new GamePauseDialog.OnClickEvent(this.Pause_Button_Restart_OnClick);
		pauseDialog.Button_Resume_OnClick += new GamePauseDialog.OnClickEvent(this.Button_Resume_OnClick);
		pauseDialog.Button_MainMenu_OnClick += new GamePauseDialog.OnClickEvent(this.Pause_Button_MainMenu_OnClick);
		
		exitDialog = new ConfirmationExitDialog();
		exitDialog.Exit_Button_Yes_OnClick += new ConfirmationExitDialog.OnClickEvent(this.Exit_Button_Yes_OnClick);
		exitDialog.Exit_Button_No_OnClick += new ConfirmationExitDialog.OnClickEvent(this.Exit_Button_No_OnClick);
		
		restartDialog = new ConfirmationRestartDialog();
		restartDialog.Restart_Button_Yes_OnClick += new ConfirmationRestartDialog.OnClickEvent(this.Restart_Button_Yes_OnClick);
		restartDialog.Restart_Button_No_OnClick += new ConfirmationRestartDialog.OnClickEvent(this.Restart_Button_No_OnClick);
		
		this.transform.gameObject.AddComponent("SpritesheetAnimation");
		lifebar = (SpritesheetAnimation) this.transform.gameObject.GetComponent("SpritesheetAnimation");
		
		lifebar.SetActive(false);
		
		// The life bar is shown for scene indexes 9 to 23, with 5 lives, or 3 above scene 13.
		if(level >  8 &&  level <= 23){
			lifebar.SetActive(true);
			life = 5;
			
			if(level > 13){
				life = 3;
			}
		}
		
		
		// The coin exists only from slot 5 (scene 9). Before that, coin stays null, which is why
		// PauseGame and ResumeGame repeat this guard.
		if(level - 4 >= 5){
	
			coin = GameObject.FindGameObjectWithTag("Coin");
			
			// A box_level of 3 or more hides the coin. Otherwise the coin gets a timer from
			// CoinDelay_Array, 15 for scene 9, and reports its count through Coin_Tick.
			if(PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) >= 3 ){
				coin.SetActive(false);
			}else{
				coinScript = (CoinScript) coin.GetComponent("CoinScript");	
				coinScript.SetTimer(CreateTimer(CoinDelay_Array[level - 4]));
				coinScript.Coin_Tick += new CoinScript.OnClickEvent(this.Coin_Tick);
			}
		}
		
		
		
		bg_transparent = (Texture2D) Resources.Load("bg_transparent",typeof(Texture2D));
		skin_font = (GUISkin) Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
		skin_font.label.fontSize = (int)Utils.getX(20);
		
		ResetGame();
		
		// GameTimer finds this object by this tag when time runs out.
		this.transform.tag = "GamePlay";

		// Starts the intro chain: the label slides to x 0.2, iTween calls f1 here, and f1 in turn
		// leads to f2.
		iTween.MoveTo(label, iTween.Hash("x", Utils.getX(0.2F),"easetype","easeInOutBack","loopType", "none","oncomplete","f1","oncompletetarget",this.transform.gameObject));
	
		GoogleAnalyticsV4.getInstance().LogScreen (Application.loadedLevelName);
	
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		
	}
	
	/// <summary>
	/// After a two second delay the label slides off to x 2.0, with f2 named as the next callback.
	/// </summary>
	public void f1(){
		iTween.MoveTo(label, iTween.Hash("x", Utils.getX(2.0F),"easetype","easeInOutBack","delay",2.0F,"oncomplete","f2","oncompletetarget",this.transform.gameObject));
	}
	
	/// <summary>
	/// End of the intro: the car is told the game started, the clock starts, and pausing is allowed
	/// from here on.
	/// </summary>
	void f2(){
		this.audio.PlayOneShot (sound_ignition);
		selectedCar.GetComponent("CarController").SendMessage("isGameStarted",true);
		gameTimer.StartTime();
		isGameStarted = true;
		
		selectedCar.GetComponent("CarController").SendMessage("startCarIdleSound");
	}
	
	/// <summary>
	/// Holds the coin script's latest count; a finish only upgrades the coin box when this is at
	/// least 1.
	/// </summary>
	void Coin_Tick(int coins)
	{
		totalcoins = coins;
	}
	
	void Audio_Star(){
		this.audio.PlayOneShot(sound_star);
	}
	
	/// <summary>
	/// Returns true when the last life is lost. Scene 15 starts with 3 lives, so crashes take it
	/// 3→2→1→0, and the third crash returns true. Outside scenes 9 to 23 it always returns false,
	/// so a crash never ends the game there.
	/// </summary>
	private bool DecreaseLife(){
		
		if(level >  8 &&  level <= 23){
			if(life > 0){
				life--;
				lifebar.Animate(4, prefab_timer);
			}
			if(life <= 0){
				return true;
			}
		}
		return false;
	}
	
	private void Button_Next_OnClick()
	{
		Play_ButtonClickSound();
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	
	/// <summary>
	/// After a game over, the level reloads at once; before that, the restart confirmation replaces
	/// the pause dialog.
	/// </summary>
	private void Button_Restart_OnClick()
	{	
		Play_ButtonClickSound();
		
		if(isGameOver == true){
			loading.SetActive(true);
			gameOverDialog.Hide();
			gameTimer.Pause();
			StopGameObjects(false);
			Application.LoadLevel(Application.loadedLevel);
		}else{
			restartDialog.Show();
			pauseDialog.Hide();
		}

	}
	

	
	/// <summary>
	/// Wired to the pause dialog; it behaves like Button_Restart_OnClick but first shows an
	/// interstitial unless the remove-ads preference is 1.
	/// </summary>
	void Pause_Button_Restart_OnClick()
	{	
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag,0)!=1){
			
		Debug.Log("Restart AD shown");
		
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}
		Play_ButtonClickSound();
		
		if(isGameOver == true){
			loading.SetActive(true);
			gameOverDialog.Hide();
			gameTimer.Pause();
			StopGameObjects(false);
			Application.LoadLevel(Application.loadedLevel);
		}else{
			restartDialog.Show();
			pauseDialog.Hide();
		}

	}
	
	/// <summary>
	/// The loading overlay is turned on before the reload starts.
	/// </summary>
	void Restart_Button_Yes_OnClick()
	{	
		loading.SetActive(true);
		Play_ButtonClickSound();

		Application.LoadLevel(Application.loadedLevel);
	}
	void Restart_Button_No_OnClick()
	{	
		Play_ButtonClickSound();
		restartDialog.Hide();
		pauseDialog.Show();
	}
	
	
	/// <summary>
	/// After a game over, scene 0 loads. On an Android device the rateus counter rises by one
	/// unless it holds -1. Before a game over, the exit confirmation opens instead.
	/// </summary>
	private void Button_MainMenu_OnClick()
	{	
		Play_ButtonClickSound();
		
		if(isGameOver == true){
			loading.SetActive(true);
		if(Application.platform == RuntimePlatform.Android && !Application.isEditor && PlayerPrefs.GetInt("rateus",0) != -1){PlayerPrefs.SetInt("rateus",PlayerPrefs.GetInt("rateus",0) +1);}
			Application.LoadLevel(0);
		}else{
			exitDialog.Show();
			pauseDialog.Hide();
		}
	}
	/// <summary>
	/// The same as Button_MainMenu_OnClick, plus an interstitial unless the remove-ads preference
	/// is 1.
	/// </summary>
	void Pause_Button_MainMenu_OnClick()
	{	
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag,0)!=1){

			Debug.Log("Main Menu AD shown");
			
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}
		
		Play_ButtonClickSound();
		
		if(isGameOver == true){
			loading.SetActive(true);
		if(Application.platform == RuntimePlatform.Android && !Application.isEditor && PlayerPrefs.GetInt("rateus",0) != -1){PlayerPrefs.SetInt("rateus",PlayerPrefs.GetInt("rateus",0) +1);}
			Application.LoadLevel(0);
		}else{
			exitDialog.Show();
			pauseDialog.Hide();
		}
	}
	
	private void Button_Resume_OnClick()
	{	
		Play_ButtonClickSound();
		pauseDialog.Hide();
		isGamePaused = false;
		ResumeGame();
	}
	
	/// <summary>
	/// Ignored until f2 sets isGameStarted, so the intro cannot be paused.
	/// </summary>
	private void MainMenu_Button_Pause_OnClick()
	{	
		if(isGameStarted){
			Play_ButtonClickSound();
			pauseDialog.Show();
			isGamePaused = true;
			PauseGame();
		}
	}
	
	/// <summary>
	/// Unlike the game-over path, the rateus counter rises on any platform here.
	/// </summary>
	private void Exit_Button_Yes_OnClick()
	{	
		loading.SetActive(true);
		if(Application.platform == RuntimePlatform.Android){Play_ButtonClickSound();}

		if(PlayerPrefs.GetInt("rateus",0) != -1){PlayerPrefs.SetInt("rateus",PlayerPrefs.GetInt("rateus",0) +1);}
		Application.LoadLevel(0);
	}
	
	private void Exit_Button_No_OnClick()
	{	
		Play_ButtonClickSound();
		exitDialog.Hide();
		pauseDialog.Show();

	}
	
	/// <summary>
	/// Freezes the clock, the car and, when the coin is still active, the coin timer; ResumeGame
	/// undoes each step.
	/// </summary>
	private void PauseGame(){
		
		gameTimer.Pause();
		StopGameObjects(true);
		
		if(level - 4 >= 5){
		
			if(coin.activeSelf){
				coinScript.GetTimer().pause();
			}
		
		}
		
	}
	
	private void ResumeGame(){

		gameTimer.Resume();
		
		if(level - 4 >= 5){
			if(coin.activeSelf){
				coinScript.GetTimer().resume();
			}
		}

		StopGameObjects(false);

	}
	
	/// <summary>
	/// Only the car's Rotation component is told to pause or resume.
	/// </summary>
	private void StopGameObjects(bool stop){
			selectedCar.GetComponent("Rotation").SendMessage("Pause",stop);
	}
	
	private void RateUs_Button_Sure_OnClick()
	{	
		Play_ButtonClickSound();
	}
	private void Button_Continue_OnClick(){
		Play_ButtonClickSound();
	}
	
	// val == 0 - GAME OVER CRASH
	// val == 1 - GAME OVER FINISH
	// val == 2 - GAME OVER TIME OUT
	
	private void SetGameOverWithCrash(int val)
	{
		// Elapsed seconds are also saved split into minutes and seconds: 125 gives mm 2 and ss 5.
		int elapsedTime = gameTimer.GetElapsedTime();
		PlayerPrefs.SetString("time", elapsedTime + " sec");
		
		PlayerPrefs.SetInt("mm", elapsedTime/60);
		PlayerPrefs.SetInt("ss", elapsedTime%60);
		
		// Score = level number × 100 + seconds left under the worst time as a share of a minute ×
		// 100 + carscore. For scene 9 finished in 20 s: m = 600, t = 40, y = 33.3, and with 5
		// lives and carscore 0 the score is 600 + 33 + 100 = 733. y turns negative once elapsed
		// time passes t.
		int m = (Application.loadedLevel-3) * 100; // the curent level 1,2,3,4+number
		int t = Level_WorstTime[Application.loadedLevel - 4]; // the max time the player should complete
		float y = ((t-elapsedTime)/60.0f)*100.0f;
		int carscore = PlayerPrefs.GetInt("carscore");
		
		int[] lives = {25,50,100,100,100}; // the life count 1,2,3,4,5
		
		// Slots 0 to 4 (scenes 4 to 8) get no life bonus; later slots add lives[life - 1], for
		// example 25 for one life and 100 for three.
		if(Application.loadedLevel-4 <= 4){
			formula = (m + (int)y + carscore);
		}else{
			formula = (m + (int)y + lives[life - 1] + carscore);
		}
			
		
		bool flag = false;
		
		// A crash only ends the run when DecreaseLife reports no lives left; otherwise play goes
		// on with no dialog and flag stays false.
		if(val == 0){
			
			if(DecreaseLife()){
				
				selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
				
				StopGameObjects(true);
				isCrashed = true;
				isGameOver = true;
				
				gameOverDialog.Show(val,0);
				
				this.audio.PlayOneShot(sound_fail);
				
				PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4), 0);
				PlayerPrefs.Save();
				flag = true;
			}
			
			
		}else if(val == 1){
			StopGameObjects(true);
			PlayerPrefs.SetInt("cash", (PlayerPrefs.GetInt("cash"))+((formula) * 10));
		
			// Unlocks the next level: finishing scene 9 (level 6) raises "levels" to 7 if it held
			// 6 or less.
			if(PlayerPrefs.GetInt("levels", 1) <= Application.loadedLevel - 3){
				PlayerPrefs.SetInt("levels", (Application.loadedLevel - 3)+1);
			}
			
			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4), (formula) * 10);
			PlayerPrefs.Save();
			
			isGameOver = true;
			isCrashed = false;
			
			int t1 = 4 * Level_BestTime[level - 4]; 
			int t2 = 4 * Level_WorstTime[level - 4];
			
			// The first finish stores its time; later finishes replace it only with a lower one.
			if(PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4), -1) == -1){
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4), elapsedTime);
				PlayerPrefs.Save();
			}
			
			if(elapsedTime < PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4), 0)){
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4), elapsedTime);
				PlayerPrefs.Save();
			}
			
			// Bands use four times the table times. For scene 9, t1 = 84 and t2 = 160, so 84 s or
			// less gives rating 3, up to 122 s gives 2, and slower gives 1.
			if(elapsedTime <= t1){				
				gameOverDialog.Show(val,3);
				
				// The coin box only rises, and only when at least one coin was collected; each
				// rise adds its reward (300, 200 or 100) to the total "coins".
				if(level - 4 >= 5 && PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) < 3 && totalcoins >= 1){
					PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4), 3);
					PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4), 300);
					PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 300);
				}
				
					if(PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4),0) < 3){
						PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4), 3);
					}
			}else if(elapsedTime <= t1 + (t2-t1)/2){
				gameOverDialog.Show(val,2);
				
				if(level - 4 >= 5 && PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) < 2 && totalcoins >= 1){
					
					PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4), 2);
					PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4), 200);
					PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 200);
				}
				
					if(PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4),0) < 2){
						PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4), 2);
					}
			}else if(elapsedTime > t1 + (t2-t1)/2){
				 gameOverDialog.Show(val,1);
				 		
				if(level - 4 >= 5 && PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) < 1 && totalcoins >= 1){
					PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4), 1);
					PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4), 100);
					PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
				}
				
					if(PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4),0) < 2){
						PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4), 1);
					}
			}
			
			

			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			
			PlayerPrefs.Save();
			flag = true;
			
			this.audio.PlayOneShot(sound_win);
			
			
		}else if(val == 2){
			
			// A timeout records no cash for this level and does not change lives.
			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4), 0);
			PlayerPrefs.Save();
			
			StopGameObjects(true);
			gameOverDialog.Show(val,0);
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			flag = true;
			
		}

		// Each game end flips "ads" between 1 and 2; any other stored value is left as it is.
		if (flag) {
			if(PlayerPrefs.GetInt("ads") == 1){



				PlayerPrefs.SetInt("ads", 2);
				PlayerPrefs.Save();
			}else if(PlayerPrefs.GetInt("ads") == 2){
				PlayerPrefs.SetInt("ads", 1);
				PlayerPrefs.Save();

				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
					Debug.Log("*** Heyzap Interstitial() Called  ");
				}
			}
		}
		PlayerPrefs.Save();
	}
	
	void Update () {
		
		// The game-over dialog updates each frame only while it is shown.
		if(gameOverDialog.isShown){
			gameOverDialog.Update();
		}
		
		// Escape acts as the pause button until the game ends.
		if(!isGameOver){
			if (Input.GetKeyDown(KeyCode.Escape)) {
				MainMenu_Button_Pause_OnClick();
			}
		}
		
	}
	
	/// <summary>
	/// Clones the inactive template and sets the clone's duration in seconds.
	/// </summary>
	private Timer CreateTimer(int delay_)
	{
		
		GameObject go = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer t = (Timer) go.GetComponent("Timer");
		t.SetTimeDuration(delay_);
		return t;
	}
	
	private GameTimer CreateGameTimer(int delay_)
	{
		GameObject go = (GameObject)Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);
		GameTimer t = (GameTimer) go.GetComponent("GameTimer");
		t.SetTimeDuration(delay_);
		return t;
	}
	
	/// <summary>
	/// GUI.depth 1 draws above GameTimer's depth 2, so each open dialog and its full-screen
	/// translucent backdrop cover the time bar.
	/// </summary>
	private void OnGUI()
	{
		
		gameGUI.OnGUI();
		
		GUI.skin = skin_font;
		GUI.Label( new Rect(Utils.getX(64),Utils.getY(52),200,100), ""+totalcash);
		GUI.Label( new Rect(Utils.getX(70),Utils.getY(112),200,100), ""+totalcoins);
		
		if(lifebar.IsActive()){
			GUI.Label( new Rect(Utils.getX(630),Utils.getY(57),200,100), "x " + life);
		}
		
		GUI.depth = 1;
		if(gameOverDialog.isShown){
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent );	
			gameOverDialog.OnGUI();
		}
		
		if(pauseDialog.isShown){
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent );	
			pauseDialog.OnGUI();
		}
		
		if(exitDialog.isShown){
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent );	
			exitDialog.OnGUI();
		}
		
		if(restartDialog.isShown){
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent );	
			restartDialog.OnGUI();
		}
		
	}
	
	private void Play_ButtonClickSound()
	{
		this.audio.PlayOneShot(sound_touch);
	}

}
