/*
 * Runs the car-selection screen, showing one car model at a time from cars with animated steering
 * and engine bars, the player's cash and coin totals, the shown car's prices, and buttons to
 * browse, unlock, go back or play. Unlock state and balances persist in PlayerPrefs under "car"
 * plus a 1-based index, "cash" and "coins". Start fills the fixed per-car tables and has to run
 * before OnGUI reads them. Unlocking goes through UnlockCarDialog, whose Yes handler spends cash
 * or coins. Play writes the chosen car's stats to PlayerPrefs and then loads a scene. While a
 * dialog is open, enableGUI is false, so the screen's own controls are drawn disabled.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour
{
    /// <summary>
    /// Index of the car now shown, used for cars and for every per-car table.
    /// </summary>
    private int currentIndex;

    public GameObject[] cars;

    private GameObject loadingTexture;

    private Timer time;

    public GUISkin skin_button_buycash;

    public GUISkin skin_button_buycoins;

    public GUISkin skin_button_next;

    public GUISkin skin_button_prev;

    public GUISkin skin_button_back;

    public GUISkin skin_button_play;

    public GUISkin skin_tapToUnlock;

    /// <summary>
    /// Bar width in pixels that the steering bar animates from, taken from the car shown before the
    /// last browse.
    /// </summary>
    private float oldSteerValue;

    private float oldEngineValue;

    private int previousIndex;

    public Texture2D box_coins;

    public Texture2D box_cash;

    public Texture2D box_specs;

    public Texture2D bar_steering;

    public Texture2D bar_engine;

    public Texture2D bar_steering_back;

    public Texture2D bar_engine_back;

    private int totalCoins;

    private int totalCash;

    /// <summary>
    /// Cash price per car by index. Start replaces the array, so any inspector values are
    /// discarded.
    /// </summary>
    public int[] cashValues;

    public int[] coinValues;

    public int[] carScoreValues;

    public int[] carSteerValues;

    public int[] carEngineValues;

    public int[] steerValues;

    public int[] engineValues;

    /// <summary>
    /// 1 marks a four-wheel-drive car, and the value is saved as "fourwheeldrive" on Play.
    /// </summary>
    public int[] isFourWheelDrive;

    public Texture2D texture_lockedStrip;

    public Texture2D texture_lock;

    public Texture2D texture_carselect;

    public Texture2D texture_background;

    private int dialogIndex;

    private bool isCurrentCarLocked;

    /// <summary>
    /// Copied into GUI.enabled each OnGUI pass. It is false while a dialog is open, so the screen's
    /// buttons cannot be clicked behind it.
    /// </summary>
    private bool enableGUI;

    private NoCoinsDialog noCoinsDialog;

    private NotEnoughCashDialog notEnoughCashDialog;

    private NotEnoughCoinsDialog notEnoughCoinsDialog;

    private UnlockCarDialog unlockCarDialog;

    public GameObject texture_loading;

    public AudioClip sound_touch;

    private void Start()
    {
        this.InitializeDialogs();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        this.oldSteerValue = this.oldEngineValue = 0f;
        // The first car is stored as unlocked, which matches isCurrentCarLocked being false for
        // the car shown at start.
        PlayerPrefs.SetInt("car1", 1);
        PlayerPrefs.Save();
        this.isCurrentCarLocked = false;
        this.time = GameObject.Find("Timer").GetComponent("Timer") as Timer;
        // Starts the Timer whose GetElapsedSeconds drives the bar animation in OnGUI.
        this.time.Start();
        // Every car is hidden and only the first is activated, so exactly one model is visible.
        for (int i = 0; i < this.cars.Length; i++)
        {
            this.cars[i].SetActive(false);
        }
        this.cars[0].SetActive(true);
        this.currentIndex = this.previousIndex = 0;
        // Each table has exactly 4 entries while OnGUI indexes them up to cars.Length - 1, so cars
        // must not hold more than 4 models.
        this.cashValues = new int[4];
        this.coinValues = new int[4];
        this.carScoreValues = new int[4];
        this.steerValues = new int[4];
        this.engineValues = new int[4];
        this.carSteerValues = new int[4];
        this.carEngineValues = new int[4];
        // GetInt returns 0 for a missing key, so a new player starts with no cash and no coins.
        this.totalCash = PlayerPrefs.GetInt("cash");
        this.totalCoins = PlayerPrefs.GetInt("coins");
        this.cashValues[0] = 0;
        this.cashValues[1] = 31000;
        this.cashValues[2] = 90000;
        this.cashValues[3] = 150000;
        this.coinValues[0] = 0;
        this.coinValues[1] = 0;
        this.coinValues[2] = 1200;
        this.coinValues[3] = 1800;
        this.steerValues[0] = 20;
        this.steerValues[1] = 30;
        this.steerValues[2] = 35;
        this.steerValues[3] = 37;
        this.engineValues[0] = 50;
        this.engineValues[1] = 55;
        this.engineValues[2] = 60;
        this.engineValues[3] = 60;
        this.carScoreValues[0] = 250;
        this.carScoreValues[1] = 500;
        this.carScoreValues[2] = 1000;
        this.carScoreValues[3] = 1500;
        // These are percentages of the bar texture width. For example, 25 fills a quarter of the
        // steering bar.
        this.carSteerValues[0] = 10;
        this.carSteerValues[1] = 25;
        this.carSteerValues[2] = 75;
        this.carSteerValues[3] = 80;
        this.carEngineValues[0] = 10;
        this.carEngineValues[1] = 15;
        this.carEngineValues[2] = 60;
        this.carEngineValues[3] = 90;
        this.isFourWheelDrive = new int[]
        {
            0,
            0,
            0,
            1
        };
        // The play skin's label style is also used for the balance and price labels, so its font
        // is scaled with Utils.getY.
        this.skin_button_play.label.fontSize = (int)Utils.getY(20f);
        this.skin_button_play.label.fontStyle = FontStyle.Normal;
        this.enableGUI = true;
        GoogleAnalyticsV4.getInstance().LogScreen("Car Selection Scene");
    }

    /// <summary>
    /// Creates the four dialogs and subscribes this screen to their button events.
    /// notEnoughCoinsDialog gets no handlers.
    /// </summary>
    private void InitializeDialogs()
    {
        this.noCoinsDialog = new NoCoinsDialog();
        this.noCoinsDialog.NoCoins_Button_Later_OnClick += new NoCoinsDialog.OnClickEvent(this.NoCoins_Button_Later_OnClick);
        this.noCoinsDialog.NoCoins_Button_Morecoins_OnClick += new NoCoinsDialog.OnClickEvent(this.NoCoins_Button_Morecoins_OnClick);
        this.notEnoughCashDialog = new NotEnoughCashDialog();
        // The cash dialog's OK button reuses the no-coins "later" handler.
        this.notEnoughCashDialog.NoCash_Button_Ok_OnClick += new NotEnoughCashDialog.OnClickEvent(this.NoCoins_Button_Later_OnClick);
        this.notEnoughCoinsDialog = new NotEnoughCoinsDialog();
        this.unlockCarDialog = new UnlockCarDialog();
        this.unlockCarDialog.UnlockCar_Yes_OnClick += new UnlockCarDialog.OnClickEvent(this.UnlockCar_Yes_OnClick);
        this.unlockCarDialog.UnlockCar_No_OnClick += new UnlockCarDialog.OnClickEvent(this.UnlockCar_No_OnClick);
    }

    private void NoCoins_Button_Morecoins_OnClick()
    {
        this.Play_ButtonClickSound();
        this.enableGUI = true;
        this.texture_loading.SetActive(true);
        // Loads the scene at build index 3.
        Application.LoadLevel(3);
    }

    private void NoCoins_Button_Later_OnClick()
    {
        this.Play_ButtonClickSound();
        this.noCoinsDialog.Hide();
        this.enableGUI = true;
    }

    /// <summary>
    /// Cash is tried first, so a car affordable both ways is paid with cash. Coins are used only
    /// when cash falls short. For example, for car index 2 (90000 cash or 1200 coins) with 50000
    /// cash and 1500 coins, the cash test fails and the coin test passes, so coins drop to 300 and
    /// "car3" is set to 1.
    /// </summary>
    private void UnlockCar_Yes_OnClick()
    {
        this.Play_ButtonClickSound();
        if (this.totalCash >= this.cashValues[this.currentIndex])
        {
            PlayerPrefs.SetInt("car" + (this.currentIndex + 1), 1);
            this.isCurrentCarLocked = false;
            this.unlockCarDialog.Hide();
            this.enableGUI = true;
            this.totalCash -= this.cashValues[this.currentIndex];
            // The stored balance is clamped so it never goes below 0.
            PlayerPrefs.SetInt("cash", (this.totalCash >= 0) ? this.totalCash : 0);
            PlayerPrefs.Save();
        }
        else if (this.totalCoins >= this.coinValues[this.currentIndex])
        {
            PlayerPrefs.SetInt("car" + (this.currentIndex + 1), 1);
            this.isCurrentCarLocked = false;
            this.unlockCarDialog.Hide();
            this.enableGUI = true;
            this.totalCoins -= this.coinValues[this.currentIndex];
            PlayerPrefs.SetInt("coins", (this.totalCoins >= 0) ? this.totalCoins : 0);
            PlayerPrefs.Save();
        }
        else
        {
            // This branch is reached only after the cash test failed, so the condition below holds
            // and notEnoughCashDialog is the one shown. enableGUI stays false.
            this.unlockCarDialog.Hide();
            if (this.totalCash < this.cashValues[this.currentIndex])
            {
                this.notEnoughCashDialog.Show();
            }
            else if (this.totalCoins < this.coinValues[this.currentIndex])
            {
                this.noCoinsDialog.Show();
            }
        }
    }

    private void UnlockCar_No_OnClick()
    {
        this.Play_ButtonClickSound();
        this.unlockCarDialog.Hide();
        this.enableGUI = true;
    }

    private void Update()
    {
        // Escape, which is also the Android back button in Unity, shows the loading overlay and
        // returns to the Level Selection scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.texture_loading.SetActive(true);
            Application.LoadLevel("Level Selection");
        }
    }

    private void OnGUI()
    {
        GUI.enabled = this.enableGUI;
        GUI.DrawTexture(new Rect(Utils.getX(63f), Utils.getY(185f), Utils.getX(this.bar_steering_back.width), Utils.getY(this.bar_steering_back.height)), this.bar_steering_back);
        GUI.DrawTexture(new Rect(Utils.getX(63f), Utils.getY(233f), Utils.getX(this.bar_engine_back.width), Utils.getY(this.bar_engine_back.height)), this.bar_engine_back);
        // The bar width moves from the previous car's width to this car's percentage of
        // Utils.getX(texture width). Mathf.Lerp clamps its fraction to 0..1, so the animation ends
        // one second after reset. For example, with an old width of 20, a target of 25 percent of
        // 200 (that is 50), and 0.5 s elapsed, the width is 35.
        GUI.DrawTexture(new Rect(Utils.getX(63f), Utils.getY(187.4f), Mathf.Lerp(this.oldSteerValue, this.carSteerValues[this.currentIndex] * Utils.getX(this.bar_steering.width) / 100f, this.time.GetElapsedSeconds()), Utils.getY(this.bar_steering.height)), this.bar_steering);
        GUI.DrawTexture(new Rect(Utils.getX(63f), Utils.getY(235.4f), Mathf.Lerp(this.oldEngineValue, this.carEngineValues[this.currentIndex] * Utils.getX(this.bar_engine.width) / 100f, this.time.GetElapsedSeconds()), Utils.getY(this.bar_engine.height)), this.bar_engine);
        // A locked car gets a locked strip, a lock icon and a tap-to-unlock button that opens the
        // unlock dialog.
        if (this.isCurrentCarLocked)
        {
            GUI.DrawTexture(new Rect(Utils.getX(220f), Utils.getY(297f), Utils.getX(this.texture_lockedStrip.width), Utils.getY(this.texture_lockedStrip.height)), this.texture_lockedStrip);
            GUI.DrawTexture(new Rect(Utils.getX(400f), Utils.getY(250f), Utils.getX(this.texture_lock.width), Utils.getY(this.texture_lock.height)), this.texture_lock);
            GUI.skin = this.skin_tapToUnlock;
            if (GUI.Button(new Rect(Utils.getX(320f), Screen.height - Utils.getY(250f), Utils.getX(this.skin_tapToUnlock.button.normal.background.width), Utils.getY(this.skin_tapToUnlock.button.normal.background.height)), string.Empty))
            {
                this.Play_ButtonClickSound();
                // Disables this screen's controls until a dialog handler sets enableGUI back to
                // true.
                this.enableGUI = false;
                this.unlockCarDialog.Show();
            }
        }
        // The next button is not drawn on the last car, which keeps currentIndex + 1 inside cars.
        if (this.currentIndex != this.cars.Length - 1)
        {
            GUI.skin = this.skin_button_next;
            if (GUI.Button(new Rect(Utils.getX(650f), Utils.getY(250f), Utils.getX(this.skin_button_next.button.normal.background.width), Utils.getY(this.skin_button_next.button.normal.background.height)), string.Empty))
            {
                this.Play_ButtonClickSound();
                this.time.reset();
                // The old widths are computed before currentIndex changes, so the bars animate
                // from the car being left.
                this.oldSteerValue = this.carSteerValues[this.currentIndex] * Utils.getX(this.bar_steering.width) / 100f;
                this.oldEngineValue = this.carEngineValues[this.currentIndex] * Utils.getX(this.bar_engine.width) / 100f;
                this.previousIndex = this.currentIndex;
                this.currentIndex++;
                this.cars[this.currentIndex].SetActive(true);
                this.cars[this.previousIndex].SetActive(false);
                this.isCurrentCarLocked = false;
                // A missing key defaults to 0, so any car never bought counts as locked.
                if (PlayerPrefs.GetInt("car" + (this.currentIndex + 1), 0) == 0)
                {
                    this.isCurrentCarLocked = true;
                }
            }
        }
        // The previous button is not drawn on the first car, which keeps currentIndex - 1 from
        // going below 0.
        if (this.currentIndex != 0)
        {
            GUI.skin = this.skin_button_prev;
            if (GUI.Button(new Rect(Utils.getX(220f), Utils.getY(250f), Utils.getX(this.skin_button_prev.button.normal.background.width), Utils.getY(this.skin_button_prev.button.normal.background.height)), string.Empty))
            {
                this.Play_ButtonClickSound();
                this.time.reset();
                this.oldSteerValue = this.carSteerValues[this.currentIndex] * Utils.getX(this.bar_steering.width) / 100f;
                this.oldEngineValue = this.carEngineValues[this.currentIndex] * Utils.getX(this.bar_engine.width) / 100f;
                this.previousIndex = this.currentIndex;
                this.currentIndex--;
                this.cars[this.currentIndex].SetActive(true);
                this.cars[this.previousIndex].SetActive(false);
                this.isCurrentCarLocked = false;
                if (PlayerPrefs.GetInt("car" + (this.currentIndex + 1), 0) == 0)
                {
                    this.isCurrentCarLocked = true;
                }
            }
        }
        GUI.skin = this.skin_button_back;
        // The back button is drawn at 1/1.3 of its scaled background size.
        if (GUI.Button(new Rect(Utils.getX(10f), Screen.height - Utils.getY(50f), Utils.getX(this.skin_button_back.button.normal.background.width) / 1.3f, Utils.getY(this.skin_button_back.button.normal.background.height) / 1.3f), string.Empty))
        {
            this.Play_ButtonClickSound();
            this.texture_loading.SetActive(true);
            Application.LoadLevel("Level Selection");
        }
        GUI.skin = this.skin_button_play;
        if (GUI.Button(new Rect(Screen.width - Utils.getX(190f), Screen.height - Utils.getY(50f), Utils.getX(this.skin_button_play.button.normal.background.width) / 1.1f, Utils.getY(this.skin_button_play.button.normal.background.height) / 1.1f), string.Empty))
        {
            this.Play_ButtonClickSound();
            // Play on a locked car opens the unlock dialog instead of starting the game.
            if (this.isCurrentCarLocked)
            {
                this.enableGUI = false;
                this.unlockCarDialog.Show();
            }
            else
            {
                // The saved car identity is the game object's name, followed by its per-car stats.
                PlayerPrefs.SetString("selected_car", this.cars[this.currentIndex].name);
                PlayerPrefs.SetInt("steer", this.steerValues[this.currentIndex]);
                PlayerPrefs.SetInt("engine", this.engineValues[this.currentIndex]);
                PlayerPrefs.SetInt("carscore", this.carScoreValues[this.currentIndex]);
                PlayerPrefs.SetInt("fourwheeldrive", this.isFourWheelDrive[this.currentIndex]);
                Debug.Log("selected_car" + PlayerPrefs.GetString("selected_car"));
                Debug.Log("steer" + PlayerPrefs.GetInt("steer"));
                Debug.Log("engine" + PlayerPrefs.GetInt("engine"));
                Debug.Log("carscore" + PlayerPrefs.GetInt("carscore"));
                Debug.Log("fourwheeldrive" + PlayerPrefs.GetInt("fourwheeldrive"));
                PlayerPrefs.Save();
                this.texture_loading.SetActive(true);
                // The scene build index is the stored "level" plus 3. For example, level 2 loads
                // scene 5.
                Application.LoadLevel(PlayerPrefs.GetInt("level") + 3);
            }
        }
        GUI.skin = this.skin_button_play;
        // Appending string.Empty converts the integer to the label text.
        GUI.Label(new Rect(Screen.width - Utils.getX(180f), Utils.getY(80f), Utils.getX(200f), Utils.getY(150f)), this.totalCoins + string.Empty);
        GUI.Label(new Rect(Screen.width - Utils.getX(350f), Utils.getY(80f), Utils.getX(200f), Utils.getY(150f)), this.totalCash + string.Empty);
        GUI.Label(new Rect(Utils.getX(120f), Utils.getY(270f), Utils.getX(200f), Utils.getY(150f)), " " + this.cashValues[this.currentIndex]);
        GUI.Label(new Rect(Utils.getX(120f), Utils.getY(298f), Utils.getX(200f), Utils.getY(150f)), " " + this.coinValues[this.currentIndex]);
        // At most one dialog is drawn per frame, checked in this order. The last three set
        // GUI.enabled back to true so their buttons work while enableGUI is false.
        if (this.noCoinsDialog.isShown)
        {
            this.noCoinsDialog.OnGUI();
        }
        else if (this.notEnoughCashDialog.isShown)
        {
            GUI.enabled = true;
            this.notEnoughCashDialog.OnGUI();
        }
        else if (this.notEnoughCoinsDialog.isShown)
        {
            GUI.enabled = true;
            this.notEnoughCoinsDialog.OnGUI();
        }
        else if (this.unlockCarDialog.isShown)
        {
            GUI.enabled = true;
            this.unlockCarDialog.OnGUI();
        }
    }

    /// <summary>
    /// Plays through this object's AudioSource, so the object needs that component.
    /// </summary>
    private void Play_ButtonClickSound()
    {
        this.audio.PlayOneShot(this.sound_touch);
    }
}
