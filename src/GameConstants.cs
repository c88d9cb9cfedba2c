/*
 * Holds static string keys for a stored preference and an in-app product.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {

    //Preferences
	public static string remove_Ads_Preference_Tag = "showAds";
	
    //In-Billing
	public static string string_Tag_For_InApp_Remove_Ads_Preference = "com.bus.removeads";
}
