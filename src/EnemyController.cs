/*
 * Lets a boss halt, by disabling this component, or be removed with its object.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

	public void stopBoss () {
		enabled = false;
	}

	public void destroyBoss () {
		Destroy (gameObject);
	}
}
