// Stand-ins for the ad network (CC_Ad, it shows nothing), and replacements for the tamper-proof
// clock plug-in (UnbiasedTime, the machine's time) and the scrolling skin list (ListPositionCtrl).
using System;
using UnityEngine;

public class CC_Ad : MonoBehaviour {
	public static CC_Ad Current;

	void Awake () {
		Current = this;
	}

	public void ShowInterstitial () {
		Console.WriteLine ("ad interstitial");
	}
}

public class UnbiasedTime {
	public static UnbiasedTime Instance = new UnbiasedTime ();

	public DateTime Now () {
		return DateTime.Now;
	}
}

/// <summary>Each child is a skin box; its child 0 is the lock, shown while the form is not bought.</summary>
public class ListPositionCtrl : MonoBehaviour {
	public static ListPositionCtrl Instance;

	void Awake () {
		Instance = this;
	}

	public void updateActive () {
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild (i).GetChild (0).gameObject.SetActive (i > game_controller.current.num_active_skin);
	}
}
