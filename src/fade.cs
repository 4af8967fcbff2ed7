/*
 * Deactivates its own GameObject when faded is called.
 */
using UnityEngine;

public class fade : MonoBehaviour {

	public void faded(){
		gameObject.SetActive (false);
	}
}
