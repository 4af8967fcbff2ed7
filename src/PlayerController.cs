/*
 * Shows only the chosen character's skeleton and passes power-up and stop requests to its
 * char_anim. set_charanim must run before updatePower or stopPlayer, since charanim stays null
 * until then.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	// the skeleton object of each character, with its char_anim
	public GameObject[] chars;

	[HideInInspector]
	public int bold_damn;

	private char_anim charanim;

	public void set_charanim (int id) {
		for (int i = 0; i < chars.Length; i++) {
			chars [i].SetActive (i == id);
		}
		charanim = chars [id].GetComponent<char_anim> ();
	}

	public void updatePower () {
		charanim.Power ();
	}

	public void stopPlayer () {
		charanim.StopAllCoroutines ();
		charanim.Hand_R.SetActive (false);
		charanim.Hand_L.SetActive (false);
		charanim.genki.SetActive (false);
	}

	public void setBold_damn (int bold) {
		bold_damn = bold;
	}
}
