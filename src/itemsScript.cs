using UnityEngine;

public class itemsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		move ();
	}


	//chinh huong item
	void move(){
		// Moves left at 500 units per second, frame-rate independent, until it hits a "border"
		// collider.
		transform.localPosition = new Vector2 (transform.localPosition.x + (-500) * Time.deltaTime, transform.localPosition.y);
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "border") {
			Destroy (this.gameObject);
		}
	}
}
