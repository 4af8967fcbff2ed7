using UnityEngine;
using TMPro;

public class coins_numb : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {

		if (gameObject.name == "coins") {
			GetComponent<TextMeshProUGUI>().text = convertnumber (game_controller.current.coins.ToString ());
		}
		// The label reformats its own text each tick, so the dots already in it are dropped first.
		if (gameObject.name == "bank") {
			GetComponent<TextMeshProUGUI>().text = convertnumber (GetComponent<TextMeshProUGUI>().text.Replace (".", ""));
		}
	}

	/// <summary>
	/// Puts a dot every three digits from the right, so "1234567" becomes "1.234.567". Strings of
	/// three characters or fewer come back unchanged.
	/// </summary>
	string convertnumber(string numb){
		string result = numb;
		for (int i = numb.Length-3; i > 0; i-=3) {

			result = result.Insert (i, ".");
		}
		return result;
	}
}
