using UnityEngine;

public class explosion : MonoBehaviour {

	public float lifetime;
	void Start () {
		// lifetime is in seconds. A value of zero destroys the object on the next frame.
		Invoke ("autodestroy", lifetime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void autodestroy(){
		Destroy (this.gameObject);
	}
}
