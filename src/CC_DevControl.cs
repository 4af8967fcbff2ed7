using System;
using UnityEngine;

public class CC_DevControl : MonoBehaviour {

	public static CC_DevControl Current;

	public bool remove_ad;

	void Awake () {
		Current = this;
		// Iap_Coins saves "remove_ads" for good (-2) and "end_remove_ads_day" for 7 days (-1).
		string end = PlayerPrefs.GetString ("end_remove_ads_day");
		remove_ad = PlayerPrefs.GetInt ("remove_ads") == 1 || (end != "" && DateTime.Parse (end) > UnbiasedTime.Instance.Now ());
	}
}
