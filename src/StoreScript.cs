/*
 * Runs the store screen: OnGUI draws the coin and cash totals, the purchase buttons with their
 * coin amounts and prices, and a back button. Each button passes an SKU from skus to the IAP
 * plugin. The plugin later calls purchaseSucceededEvent, which adds coins in PlayerPrefs or
 * unlocks everything. Start must run before OnGUI reads skus and the totals.
 */
using UnityEngine;
using System.Collections;
public class StoreScript : MonoBehaviour
{
    public Texture2D texture_background;
    public GUISkin skin_strip1;
    public GUISkin skin_strip2;
    public GUISkin skin_strip3;
    public GUISkin skin_strip4;
    public GUISkin skin_strip5;
    public GUISkin skin_strip6;
    public GUISkin skin_button_back;
    public AudioClip sound_touch;
    public GUISkin skin_button_unlock_all;
    private int totalCash;
    private int totalCoins;
    private string[] skus;
    private Hashtable table;
    /// <summary>
    /// False once the "unlock_all" preference is 1. It is set in Start and cleared by UnlockAll.
    /// </summary>
    private bool showUnlockAllButton;

    public event System.Action<string> SuccessfullPurchase_Event;
    public event System.Action<string> OnSuccessfullPurchase_Event;
    public event System.Action<string> OnSuccessfullRestore_Event;
    public event System.Action<string> OnPurchaseFailed_Event;

    void OnEnable()
    {
        // The handler added here is removed in OnDisable, so a disabled store stops receiving
        // purchase callbacks from the plugin.
        IAPPlugin.onPurchaseSuccessfullEvent += purchaseSucceededEvent;
    }

    void Start()
    {
        // Cached once here. Only a successful coin purchase refreshes totalCoins, and totalCash is
        // never read again.
        totalCash = PlayerPrefs.GetInt("cash");
        totalCoins = PlayerPrefs.GetInt("coins");
        // Font sizes scale with screen width, so a size of 27 stays 27 on an 800-wide screen and
        // becomes 54 on a 1600-wide one.
        skin_strip6.label.fontSize = (int)getX(27f);
        skin_strip5.label.fontSize = (int)getX(18f);
    
        showUnlockAllButton = true;
        table = new Hashtable();
        // GetInt returns the default 0 when the key is missing, and writing 0 back stores the key.
        if (PlayerPrefs.GetInt("unlock_all", 0) == 0)
        {
            PlayerPrefs.SetInt("unlock_all", 0);
            showUnlockAllButton = true;
        }
        else
            showUnlockAllButton = false;
        PlayerPrefs.Save();
        // Indexes 0 to 4 back the buttons in OnGUI; the last entry is never bought from this
        // screen.
        skus = new string[] {"bps3d_purchase1", "bps3d_purchase2" , "bps3d_purchase3", "bps3d_purchase4", "bps3d_unlock_all",GameConstants.string_Tag_For_InApp_Remove_Ads_Preference};

        GoogleAnalyticsV4.getInstance().LogScreen("Store Scene");

    }

    void OnDisable()
    {

        IAPPlugin.onPurchaseSuccessfullEvent -= purchaseSucceededEvent;
    }


    void billingSupportedEvent()
    {

    }

     void billingNotSupportedEvent(string error)
    {
    
        }

  

    void purchaseSucceededEvent(string purchase)
    {
        Debug.Log(" ***---- purchaseSucceededEvent  " + purchase);
        // Names must match the skus entries exactly; an SKU that matches no branch changes
        // nothing.
        if (purchase == "bps3d_unlock_all")
        {
            UnlockAll();
        }
        else if (purchase == "bps3d_purchase2")
        {
            // Adds to the stored total, then re-reads it so the totalCoins shown by OnGUI matches
            // PlayerPrefs; a stored 250 becomes 1250.
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 1000);
            totalCoins = PlayerPrefs.GetInt("coins");
            GUI.Label(new Rect(Screen.width - Utils.getX(180), Utils.getY(80f), Utils.getX(200f), Utils.getY(150)), totalCoins + string.Empty);
        }
        else if (purchase == "bps3d_purchase3")
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 2000);
            totalCoins = PlayerPrefs.GetInt("coins");
            GUI.Label(new Rect(Screen.width - Utils.getX(180), Utils.getY(80f), Utils.getX(200f), Utils.getY(150)), totalCoins + string.Empty);
        }
        else if (purchase == "bps3d_purchase4")
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 3500);
            totalCoins = PlayerPrefs.GetInt("coins");
            GUI.Label(new Rect(Screen.width - Utils.getX(180), Utils.getY(80f), Utils.getX(200f), Utils.getY(150)), totalCoins + string.Empty);
        }
        else if (purchase == "bps3d_purchase1")
        {
            Debug.Log("500 coins purchased");
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 500);
            totalCoins = PlayerPrefs.GetInt("coins");
            GUI.Label(new Rect(Screen.width - Utils.getX(180), Utils.getY(80f), Utils.getX(200f), Utils.getY(150)), totalCoins + string.Empty);
            Debug.Log("Coins: " + PlayerPrefs.GetInt("coins"));
        }
    }

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture_background);

        // Layout uses an 800x480 reference space scaled by getX and getY. Buttons sit 240 apart (x
        // 40, 280, 520) on rows y 150 and 262.
        int x = 40, y = 150;

        GUI.skin = skin_strip1;

        GUI.Label(new Rect(Screen.width - Utils.getX(180), Utils.getY(85f), Utils.getX(200f), Utils.getY(200f)), totalCoins + string.Empty);
        GUI.Label(new Rect(Screen.width - Utils.getX(350), Utils.getY(85f), Utils.getX(200f), Utils.getY(200)), totalCash + string.Empty);
        // The single-space caption leaves the skin's images as the visible button; a click starts
        // buying skus[0].
        if (GUI.Button(new Rect(getX(x), getY(y), getX(237), getY(111)), " "))
        {
            Debug.Log("called: " + skus[0]);
            PurchaseProduct(skus[0]);
        }

        GUI.skin = skin_strip2;
        if (GUI.Button(new Rect(getX(x + 240), getY(y), getX(237), getY(111)), " "))
        {
            Debug.Log("called b");
            PurchaseProduct(skus[1]);
        }


        GUI.skin = skin_strip3;
        if (GUI.Button(new Rect(getX(x + 480), getY(y), getX(237), getY(111)), " "))
        {
            Debug.Log("called c");
            PurchaseProduct(skus[2]);
        }


        GUI.skin = skin_strip4;
        if (GUI.Button(new Rect(getX(x), getY(y + 112), getX(237), getY(111)), " "))
        {
            Debug.Log("called d");
            PurchaseProduct(skus[3]);
        }

        GUI.skin = skin_strip5;
        if (GUI.Button(new Rect(getX(x + 240), getY(y + 112), getX(237), getY(111)), " "))
        {
            Debug.Log("called e");
            PurchaseProduct(skus[4]);
        }

        GUI.skin = skin_strip6;
        // Coin amounts and prices are fixed text, not read from the plugin.
        GUI.Label(new Rect(getX(155), getY(155), 200, 100), 500 + string.Empty);
        GUI.Label(new Rect(getX(380), getY(155), 200, 100), 1000 + string.Empty);
        GUI.Label(new Rect(getX(625), getY(155), 200, 100), 2000 + string.Empty);
        GUI.Label(new Rect(getX(140), getY(265), 200, 100), 3500 + string.Empty);

        GUI.skin = skin_strip5;
        GUI.Label(new Rect(getX(190), getY(215), 200, 100), "$0.99");
        GUI.Label(new Rect(getX(425), getY(215), 200, 100), " $1.99");
        GUI.Label(new Rect(getX(665), getY(215), 200, 100), " $3.99");
        GUI.Label(new Rect(getX(190), getY(327), 200, 100), " $4.99");

        GUI.skin = skin_button_back;
        if (GUI.Button(new Rect(Screen.width - getX(200), Screen.height - getY(80), getX(167), getY(72)), " "))
        {
            // Loads the scene at build index 0.
            Application.LoadLevel(0);
        }

        if (showUnlockAllButton)
        {
            GUI.skin = skin_strip6;
            // Drawn over the fifth strip's rectangle with another skin and also buys skus[4];
            // hidden once UnlockAll has run.
            if (GUI.Button(new Rect(getX(x + 240), getY(y + 112), getX(237), getY(111)), " "))
            {
                PurchaseProduct(skus[4]);
            }
            GUI.skin = skin_strip5;
            GUI.Label(new Rect(getX(400), getY(327), 200, 100), "$4.99");
        }
    }
    
    /// <summary>
    /// Only starts the purchase; coins or unlocks come later, when the plugin reports success to
    /// purchaseSucceededEvent.
    /// </summary>
    private void PurchaseProduct(string sku)
    {
        IAPPlugin.BuyProduct(sku);
        play_buttonClickSound();
    }

    void UnlockAll()
    {
        // Saves the remove-ads flag and removes the banner before writing the progress keys.
        PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
        PlayerPrefs.Save();
        MoPubAds.destroyBanner();
        PlayerPrefs.SetInt("level", 20);
        PlayerPrefs.SetInt("levels", 15);
        PlayerPrefs.SetInt("A", 15);
        for (int i = 1; i <= 4; i++)
        {
            PlayerPrefs.SetInt("car" + i, 1);
        }
        // Each pass overwrites the same key, so UnlockedLevel ends at 14.
        for (int i = 0; i <= 14; i++)
        {
            PlayerPrefs.SetInt("UnlockedLevel", i);
        }
        // Persisting 1 makes Start hide the unlock button on later visits, and clearing the field
        // hides it at once.
        PlayerPrefs.SetInt("unlock_all", 1);
        showUnlockAllButton = false;
        PlayerPrefs.Save();
    }

    void CheckObjectiveByKey(string key, int keyValue)
    {
        // Writes without Save; the value reaches disk on a later Save or when the application
        // quits.
        PlayerPrefs.SetInt(key, keyValue);
    }

    void play_buttonClickSound()
    {
        // A missing "sound" key reads as 0, so no sound plays until it is set to 1.
        if (PlayerPrefs.GetInt("sound") == 1)
            audio.PlayOneShot(sound_touch);
    }

    float getX(float valX)
    {
        // Maps a coordinate in the 800-wide layout to pixels: with Screen.width 1600, getX(240)
        // gives 30 percent, which is 480 px.
        float s = (valX / (800f)) * 100;
        return s / 100f * Screen.width;
    }

    float getY(float valY)
    {
        // Same scaling for the 480-high layout: with Screen.height 960, getY(150) gives 300 px.
        float s = (valY / (480f)) * 100;
        return s / 100f * Screen.height;
    }
}
