/*
 * Drives track 0 of a Spine skeleton through skill, power-up and idle animations, showing the hand
 * objects while a skill plays. Start must run before any skill call, because it caches the
 * animation state and subscribes to its events. Each skill starts a non-looping animation. The
 * skeleton events "to_idle" and "to_idle_p" then restore the looping Idle and hide the hands.
 * skill0 also shows genki for 2 seconds, then plays skill_end and hides genki 0.7 seconds later.
 */
using UnityEngine;
using System.Collections;

using Spine.Unity;

using Spine;
using Event = Spine.Event;

public class char_anim : MonoBehaviour {

	public GameObject Hand_R;
	public GameObject Hand_L;
	public GameObject genki;

	[SpineAnimation] public string Idle;
	[SpineAnimation] public string skill_start;
	[SpineAnimation] public string skill_end;
	[SpineAnimation] public string skill_1;
	[SpineAnimation] public string skill_2;
	[SpineAnimation] public string Lose;
	[SpineAnimation] public string upPower;

	private SkeletonAnimation anim;
	private Spine.AnimationState state;

	void Start () {
		anim = GetComponent<SkeletonAnimation>();
		state = anim.state;
		state.Event += eventSkeleton;
	}

	void startKi(){
		Hand_R.SetActive (true);
		Hand_L.SetActive (true);
	}

	void endKi(){
		Hand_R.SetActive (false);
		Hand_L.SetActive (false);
	}


	public void skill0(){
		startKi ();
		state.SetAnimation(0,skill_start, false);
		StartCoroutine (endskill());
	}

	public void skill1(){
		startKi ();
		soundbase.current.multil ();
		state.SetAnimation(0,skill_1, false);
	}

	public void skill2(){
		startKi ();
		soundbase.current.single ();
		state.SetAnimation(0,skill_2, false);
	}

	IEnumerator endskill(){
		soundbase.current.kamehameha ();
		genki.SetActive (true);
		yield return new WaitForSeconds (2f);
		state.SetAnimation(0,skill_end,false);
		yield return new WaitForSeconds (0.7f);
		genki.SetActive (false);
	}



	void eventSkeleton(TrackEntry entry, Event e){
		if (e.Data.Name == "to_idle") {
			state.SetAnimation(0,Idle, true);
			endKi ();
		}
		if (e.Data.Name == "to_idle_p") {
			state.SetAnimation(0, Idle, true);
			// Applies the skin named by the controller's cur_skin number and puts the game back
			// into Playing.
			anim.Skeleton.SetSkin(game_controller.current.cur_skin.ToString ());
			game_controller.current.GameStatus = GameState.Playing;
			endKi ();
		}

	}

	public void Power(){
		startKi ();
		state.SetAnimation(0,upPower,false);
	}

}
