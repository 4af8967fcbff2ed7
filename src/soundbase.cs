/*
 * Plays the game's effects as one-shots on efx and the in-game music on the music source. Awake
 * stores the instance in current, so callers reach it without a reference, and the last soundbase
 * to wake is the one they get.
 */
using UnityEngine;

public class soundbase : MonoBehaviour {

	public static soundbase current;

	public AudioSource efx;
	public AudioSource music;

	public AudioClip multil_clip;
	public AudioClip single_clip;
	public AudioClip kamehameha_clip;
	public AudioClip earncoins_clip;
	public AudioClip getcoins_clip;
	public AudioClip cheer_clip;
	public AudioClip ingame_music;

	void Awake () {
		current = this;
	}

	public void multil () {
		efx.PlayOneShot (multil_clip);
	}

	public void single () {
		efx.PlayOneShot (single_clip);
	}

	public void kamehameha () {
		efx.PlayOneShot (kamehameha_clip);
	}

	public void earncoins () {
		efx.PlayOneShot (earncoins_clip);
	}

	public void getcoins () {
		efx.PlayOneShot (getcoins_clip);
	}

	public void cheer () {
		efx.PlayOneShot (cheer_clip);
	}

	public void PlayIngameMusic () {
		music.clip = ingame_music;
		music.Play ();
	}
}
