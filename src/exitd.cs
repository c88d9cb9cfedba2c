/*
 * Shows an interstitial ad unless ads were removed. A click stores the action chosen by check, and
 * Update then quits or loads scene 0.
 */
using UnityEngine;

public class exitd : MonoBehaviour {
	public int check;
	public int c;
	
	void Start () {
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {
			Debug.Log ("exit dialog ads shown");
			MoPubAds.showAd (MoPubAds._interstitialOnSelectionId);
		}
	}
	
	void Update () {
	
				if (c == 1) {
						Application.Quit ();

				}


				if (c == 2) {
			Application.LoadLevel (0);

				}
		}

	void OnMouseDown()
	{
		Debug.Log("jekk");
		if (check == 0)
			c = 2;
		if (check == 1)
			c = 1;
	}

}
