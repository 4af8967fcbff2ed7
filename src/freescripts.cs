/*
 * Marks the free-coin offers that have been claimed. For child i, the third grandchild is hidden
 * and the fourth shown once the PlayerPrefs key "free"+i is nonzero.
 */
using UnityEngine;
using UnityEngine.UI;

public class freescripts : MonoBehaviour {
	
	public GameObject pop;

	void Start () {
		load ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void load(){

		for (int i = 0; i < 4; i++) {
			if (PlayerPrefs.GetInt ("free" + i) != 0) {
				transform.GetChild (i).GetChild (2).gameObject.SetActive (false);
				transform.GetChild (i).GetChild (3).gameObject.SetActive (true);
			}
		}
      
	}

	public void click(int id){
		// Id 4 never shows the popup, but every click still reaches freecoins, which grants coins
		// only while the key is 0.
		if (PlayerPrefs.GetInt ("free" + id) == 0 && id !=4) {
			transform.GetChild (id).GetChild (2).gameObject.SetActive (false);
			transform.GetChild (id).GetChild (3).gameObject.SetActive (true);
            pop.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "You got 500 coins\nThanks!";
            pop.SetActive(true);
		}

			game_controller.current.freecoins (id);


	}
}
