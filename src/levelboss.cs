/*
 * Shows the level taken from lv's name, after removing closing parentheses and dropping its first
 * six characters.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelboss : MonoBehaviour {

	public GameObject lv;

	void Start () {
		string levelname = lv.name.Replace(")", string.Empty);
		levelname = levelname.Substring (6);


        GetComponent<Text>().text = levelname;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
