/*
 * xUnit tests that rebuild the example scene for each test, call game_controller and other scripts
 * directly, and let time pass with Engine.Run in frames of 0.02 s. Sounds, ads, links and
 * analytics only print, so Printed looks for them in the captured console. Objects are reached by
 * child index, tying the tests to the order in which Scene builds them, and the shared static
 * engine, PlayerPrefs and Console.Out are why parallel runs are off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Spine.Unity;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>One test a job of shared/jobs.md, then its rules, on the example's scene.</summary>
public class JobTests {

	game_controller gc;
	StringWriter output = new StringWriter ();

	public JobTests () {
		// Emptying PlayerPrefs first makes every test a first launch, which is where J1's 500
		// coins come from.
		PlayerPrefs.DeleteAll ();
		Console.SetOut (output);
		Launch ();
	}

	/// <summary>
	/// A second call acts as a relaunch: Scene.Load resets the engine while PlayerPrefs persist.
	/// </summary>
	void Launch () {
		Scene.Load ();
		gc = game_controller.current;
	}

	static void Run (float seconds) { Engine.Run (seconds); }
	/// <summary>
	/// The text must end a printed line, so a longer line that merely starts with it does not
	/// count.
	/// </summary>
	bool Printed (string line) { return output.ToString ().Contains (line + "\n"); }
	static GameObject Find (string name) { return GameObject.Find (name); }
	static string Label (Transform t) { return t.GetComponent<TextMeshProUGUI> ()?.text ?? t.GetComponent<Text> ().text; }
	Transform Rows { get { return gc.Pa_Over.transform.GetChild (2); } }
	Transform Icons (GameObject grid, int cell) { return grid.transform.GetChild (cell).GetChild (0); }
	SkeletonAnimation Skeleton (int id) { return Find ("char" + id).GetComponent<SkeletonAnimation> (); }
	char_anim Anim (int id) { return Find ("char" + id).GetComponent<char_anim> (); }

	[Fact]
	public void J1_first_launch_gives_500_and_a_relaunch_restores () {
		Assert.Equal (500, gc.coins);
		Assert.Equal (1, PlayerPrefs.GetInt ("Lauched"));
		Assert.Equal (1, gc.current_level);
		Assert.Equal ("skin0_0", gc.char_img [0].sprite.name);
		Assert.Equal ("Vien", gc.CharName.text);
		Assert.True (gc.btn_upPower.activeSelf);
		// Cell 67 is Level(68), whose first icon shows enemy_19, while the first icon of Level(69)
		// has no sprite on the partial grid.
		Assert.Equal ("enemy_19", Icons (gc.grid_enemy_notfull, 67).GetChild (0).GetComponent<Image> ().sprite.name);
		Assert.Null (Icons (gc.grid_enemy_notfull, 68).GetChild (0).GetComponent<Image> ().sprite);

		// Coins read 600 after the relaunch, so a change to coins is saved without any PlayerPrefs
		// call here.
		gc.coins += 100;
		PlayerPrefs.SetInt ("level", 5);
		PlayerPrefs.SetInt ("level_max", 69);
		PlayerPrefs.SetInt ("char", 1);
		PlayerPrefs.SetInt ("char_skin_1", 2);
		PlayerPrefs.SetInt ("rate", 3);
		Launch ();
		Assert.Equal (new[] { 600, 5, 69, 1, 2, 3 }, new[] { gc.coins, gc.current_level, gc.maxlevelactive, gc.char_id, gc.num_active_skin, gc.numRate });
		Assert.True (gc.fullactive);
		Assert.Equal ("enemy_00", Icons (gc.grid_enemy_full, 0).GetChild (2).GetComponent<Image> ().sprite.name);
		Assert.Equal ("skin1_0", gc.char_img [1].sprite.name);
	}

	/// <summary>
	/// arr_enemy holds one boss number per slot, with -1 for an empty one; level 6 fills slots 0, 2
	/// and 4, and slot value 2 gives sprite enemy_02.
	/// </summary>
	[Theory]
	[InlineData (6, new[] { 2, -1, 4, -1, 3 })]
	[InlineData (3, new[] { -1, -1, 3, -1, -1 })]
	[InlineData (8, new[] { -1, -1, 5, -1, -1 })]
	[InlineData (9, new[] { 5, -1, -1, -1, 4 })]
	[InlineData (11, new[] { 5, -1, 4, 3, 2 })]
	public void J2_boss_map_follows_the_level_pattern (int level, int[] slots) {
		gc.setEnemyMap (gc.enemy_map_notfull, level);
		Assert.Equal (slots, gc.arr_enemy);
		for (int i = 0; i < 5; i++) {
			Transform icon = gc.enemy_map_notfull.GetChild (i);
			Assert.Equal (slots [i] != -1, icon.gameObject.activeSelf);
			if (slots [i] != -1) Assert.Equal ("enemy_" + slots [i].ToString ("00"), icon.GetComponent<Image> ().sprite.name);
		}
	}

	[Fact]
	public void J3_choosing_a_character_shows_its_own_pictures () {
		PlayerPrefs.SetInt ("char_skin_1", 2);
		gc.cur_skin = 1;
		// Choosing character 1 moves the selection mark to its cell, saves char, reads
		// num_active_skin 2 from char_skin_1, resets cur_skin to 0 and shows character 1's
		// pictures.
		gc.loadskin (1);
		Assert.False (gc.grid_char.transform.GetChild (0).GetChild (3).gameObject.activeSelf);
		Assert.True (gc.grid_char.transform.GetChild (1).GetChild (3).gameObject.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("char"));
		Assert.Equal (2, gc.num_active_skin);
		Assert.Equal (0, gc.cur_skin);
		Assert.Equal ("skin1_0", gc.char_img [0].sprite.name);
		Assert.Equal ("Trung", gc.CharName.text);
	}

	[Fact]
	public void J4_playing_brings_the_boss_then_the_items () {
		// Timeline: the backgrounds swap by 0.5 s; the boss is absent at 1.9 s and present at 2.0
		// s at x 1000; one item exists by 15.1 s, two by 16.3 s, and at 20.1 s child 0 is an item4
		// clone.
		gc.PlayGame ();
		Assert.Equal (GameState.Playing, gc.GameStatus);
		Assert.True (gc.Skill.GetChild (0).gameObject.activeSelf && !gc.Skill.GetChild (1).gameObject.activeSelf);
		Assert.True (Find ("char0").activeSelf && !Find ("char1").activeSelf);
		Assert.True (Printed ("sound ingame"));
		Run (0.5f);
		Assert.True (gc.BG_ingame.activeSelf && !gc.BG_menu.activeSelf);
		Run (1.4f);
		Assert.Equal (0, gc.poolEnemy.transform.childCount);
		Run (0.1f);
		Transform boss = gc.poolEnemy.transform.GetChild (0);
		Assert.Equal ("boss0(Clone)", boss.gameObject.name);
		Assert.Equal (1000, boss.localPosition.x);
		Assert.InRange (boss.localPosition.y, -200, 200);
		// The fight panel shows boss count 1, the enemy_00 icon and a full health bar.
		Assert.Equal ("1", Label (gc.enemy_menu.transform.GetChild (0).GetChild (0)));
		Assert.Equal ("enemy_00", gc.enemy_menu.transform.GetChild (2).GetChild (0).GetChild (0).GetComponent<Image> ().sprite.name);
		Assert.Equal (1, gc.enemy_menu.transform.GetChild (1).GetChild (0).GetChild (0).GetComponent<Image> ().fillAmount);
		Run (13.1f);
		Assert.Equal (1, gc.pool_items.transform.childCount);
		Run (1.2f);
		Assert.Equal (2, gc.pool_items.transform.childCount);
		Run (3.8f);
		Assert.Equal ("item4(Clone)", gc.pool_items.transform.GetChild (0).gameObject.name);
	}

	[Fact]
	public void J5_next_boss_comes_after_2_s_and_the_last_one_wins () {
		// On the level-6 map, the first boss to arrive is boss3 and only boss number 4 waits, in
		// slot 0; loadnextboss brings boss4 2 s later, and calling it with none left wins.
		gc.current_level = 6;
		gc.PlayGame ();
		Run (2);
		Assert.Equal ("boss3(Clone)", gc.poolEnemy.transform.GetChild (0).gameObject.name);
		Assert.Equal (new[] { 4, -1, -1, -1, -1 }, gc.arr_enemy);
		gc.loadnextboss ();
		Run (2);
		Assert.Equal ("boss4(Clone)", gc.poolEnemy.transform.GetChild (1).gameObject.name);
		gc.loadnextboss ();
		Assert.Equal (GameState.Win, gc.GameStatus);

		// Level 69 right after a won fight, with every slot empty, still gets its boss.
		gc.current_level = 69;
		gc.PlayGame ();
		Assert.Equal (GameState.Playing, gc.GameStatus);
		Run (2);
		Assert.Equal ("boss20(Clone)", gc.poolEnemy.transform.GetChild (gc.poolEnemy.transform.childCount - 1).gameObject.name);
	}

	[Fact]
	public void J6_attack_skills_play_and_return_to_idle () {
		char_anim a = Anim (0);
		a.skill0 ();
		Assert.True (a.Hand_R.activeSelf && a.Hand_L.activeSelf && a.genki.activeSelf);
		Assert.True (Printed ("sound kamehameha"));
		Run (2);
		// At 2 s the skeleton is on skill_end, which lasts 0.5 s and raises to_idle, so 0.6 s
		// later idle plays and the hands are hidden, while genki lingers up to 0.1 s more.
		Assert.Equal ("skill_end", Skeleton (0).state.current.Animation.Name);
		Run (0.6f);
		Assert.Equal ("idle", Skeleton (0).state.current.Animation.Name);
		Assert.False (a.Hand_R.activeSelf);
		Assert.True (a.genki.activeSelf);
		Run (0.1f);
		Assert.False (a.genki.activeSelf);

		a.skill1 ();
		Assert.True (Printed ("sound multil") && a.Hand_L.activeSelf);
		Assert.Equal ("skill_1", Skeleton (0).state.current.Animation.Name);
		// skill_1 lasts 1 s: 50 frames of 0.02 s reach its end within the 0.001 s margin of
		// AnimationState.Update, and to_idle restores idle.
		Run (1);
		Assert.Equal ("idle", Skeleton (0).state.current.Animation.Name);
		Assert.False (a.Hand_L.activeSelf);
		a.skill2 ();
		Assert.True (Printed ("sound single"));
		Assert.Equal ("skill_2", Skeleton (0).state.current.Animation.Name);
	}

	[Fact]
	public void J7_power_up_only_while_playing () {
		gc.upPower ();
		Assert.Equal (0, gc.cur_skin);
		Assert.True (gc.btn_upPower.activeSelf);

		gc.PlayGame ();
		gc.upPower ();
		Assert.Equal (1, gc.cur_skin);
		Assert.False (gc.btn_upPower.activeSelf);
		Assert.Equal ("power_up", Skeleton (0).state.current.Animation.Name);
		// Forcing Start shows that finishing the power-up sets Playing again; power_up lasts 1.5 s
		// and raises to_idle_p, by which time the skeleton's skin is 1.
		gc.GameStatus = GameState.Start;
		Run (1);
		Assert.Equal ("skin0_1", gc.char_img [0].sprite.name);
		Run (0.5f);
		Assert.Equal ("1", Skeleton (0).Skeleton.skin);
		Assert.Equal (GameState.Playing, gc.GameStatus);
	}

	[Fact]
	public void J8_victory_pays_and_raises_the_level () {
		// Winning level 5 pays a bonus of 100, raises level and best to 6 and logs LEVEL_MAX.
		gc.current_level = 5;
		gc.PlayGame ();
		gc.Win ();
		Assert.Equal (100, gc.levelbonus);
		Assert.Equal (6, gc.current_level);
		Assert.Equal (6, gc.maxlevelactive);
		Assert.True (Printed ("analytics LEVEL_MAX level=6"));
		Assert.Equal (GameState.Win, gc.GameStatus);
		Run (1.5f);
		Assert.Equal ("victory", gc.Title_endgame.text);
		Assert.True (gc.popup_endgame.transform.GetChild (0).GetComponent<DOTweenAnimation> ().playing);
	}

	[Fact]
	public void J9_defeat_drops_two_levels_but_not_below_1 () {
		gc.PlayGame ();
		Run (2);
		gc.current_level = 5;
		// A defeat at level 5 drops to 3, and at level 2 it stops at 1, never going below.
		gc.Over ();
		Assert.Equal (3, gc.current_level);
		Assert.Equal (GameState.Lose, gc.GameStatus);
		Assert.False (gc.Character.transform.GetChild (1).gameObject.activeSelf);
		Assert.False (gc.poolEnemy.transform.GetChild (0).GetComponent<EnemyController> ().enabled);
		Run (1.5f);
		Assert.Equal ("game over", gc.Title_endgame.text);
		gc.current_level = 2;
		gc.Over ();
		Assert.Equal (1, gc.current_level);
	}

	[Fact]
	public void J10_quitting_cancels_timers_and_clears_items () {
		gc.PlayGame ();
		// At 16.3 s two items exist; Stop must clear them within one frame and spawn none over the
		// next 40 s.
		Run (16.3f);
		Anim (0).skill0 ();
		gc.Stop ();
		Assert.Equal (GameState.Start, gc.GameStatus);
		Assert.True (gc.BG_menu.activeSelf && !gc.BG_ingame.activeSelf);
		Assert.False (gc.Character.transform.GetChild (1).gameObject.activeSelf);
		Assert.False (Anim (0).genki.activeSelf);
		Assert.False (gc.poolEnemy.transform.GetChild (0).GetComponent<EnemyController> ().enabled);
		Run (0.02f);
		Assert.Equal (0, gc.pool_items.transform.childCount);
		Run (40);
		Assert.Equal (0, gc.pool_items.transform.childCount);
	}

	[Fact]
	public void J10_quitting_before_the_boss_or_the_second_item_stops_them () {
		gc.PlayGame ();
		Run (1);
		gc.Stop ();
		Assert.Equal (GameState.Start, gc.GameStatus);
		// Stopping at 1 s, before the boss's 2 s arrival, must let no callback throw; Guard would
		// print the exception's type name here.
		Assert.DoesNotContain ("Exception", output.ToString ());
		Run (3);
		Assert.Equal (0, gc.poolEnemy.transform.childCount);

		gc.PlayGame ();
		Run (15.5f);
		gc.Stop ();
		Run (1);
		Assert.Equal (0, gc.pool_items.transform.childCount);
	}

	[Fact]
	public void J11_end_sequence_shows_the_summary_and_saves_at_the_end () {
		gc.PlayGame ();
		// The coin item at level 1 with best 1 pays 200 and winning adds a bonus of 20, so coins
		// reach 720 and the rows read 20, 200 and 220.
		gc.plusCoins ();
		gc.Win ();
		Run (3.2f);
		Assert.True (Printed ("ad interstitial"));
		Assert.False (gc.popup_endgame.activeSelf || gc.popup_endgame.transform.GetChild (0).GetComponent<DOTweenAnimation> ().playing);
		Assert.True (gc.Pa_Over.activeSelf && !gc.Pa_main.activeSelf);
		// At 3.2 s the ad has shown and Pa_Over is open, but the total row is hidden and level is
		// not yet saved; by 5.2 s both level keys hold 2.
		Assert.False (Rows.GetChild (2).gameObject.activeSelf);
		Assert.Equal (720, gc.coins);
		Assert.Equal (1, PlayerPrefs.GetInt ("rate"));
		Assert.Equal (0, PlayerPrefs.GetInt ("level"));
		Run (2);
		Assert.Equal (new[] { "20", "200", "220" }, new[] { Label (Rows.GetChild (3).GetChild (0)), Label (Rows.GetChild (4).GetChild (0)), Label (Rows.GetChild (2)) });
		Assert.True (Rows.GetChild (5).GetChild (0).gameObject.activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("level"));
		Assert.Equal (2, PlayerPrefs.GetInt ("level_max"));
	}

	[Theory]
	[InlineData (true, 0)]
	[InlineData (false, 9)]
	public void J11_no_ad_when_removed_or_when_the_rating_popup_opens (bool removed, int rate) {
		// Either removed ads or numRate 9 keeps the interstitial away; only the numRate 9 case
		// opens popupRate.
		CC_DevControl.Current.remove_ad = removed;
		gc.numRate = rate;
		gc.PlayGame ();
		gc.Win ();
		Run (5);
		Assert.False (Printed ("ad interstitial"));
		Assert.Equal (rate == 9, gc.popupRate.activeSelf);
	}

	[Theory]
	[InlineData (4, 4, 200)]
	[InlineData (4, 6, 100)]
	[InlineData (1, 9, 20)]
	public void J12_coin_item_pays_less_behind_the_best_level (int level, int best, int paid) {
		// The coin item pays 200 at the best level, 100 two levels behind it and 20 eight levels
		// behind.
		gc.current_level = level;
		gc.maxlevelactive = best;
		gc.plusCoins ();
		Assert.Equal (500 + paid, gc.coins);
		Assert.Equal (paid, gc.Ear_coins);
	}

	[Fact]
	public void J13_double_reward_pays_the_total_once_more () {
		gc.PlayGame ();
		gc.Win ();
		Run (5);
		// Winning level 1 with no coin item gives a total of 20 (coins 520); X2Coins adds 20 more
		// for 540 and relabels the total as 40.
		gc.X2Coins ();
		Assert.Equal (540, gc.coins);
		Assert.Equal ("40", Label (Rows.GetChild (2)));
		Assert.False (gc.btn_x2coin.activeSelf);
	}

	[Fact]
	public void J14_free_offers_pay_once_and_open_their_pages () {
		freescripts free = Find ("free").GetComponent<freescripts> ();
		// Offer 0 pays 500 once, swapping part 2 for its claimed mark and opening the popup;
		// clicks 1, 2 and 4 then add 1500 together.
		free.click (0);
		Assert.False (free.transform.GetChild (0).GetChild (2).gameObject.activeSelf);
		Assert.True (free.transform.GetChild (0).GetChild (3).gameObject.activeSelf);
		Assert.True (free.pop.activeSelf);
		Assert.Equal (1000, gc.coins);
		free.click (1);
		free.click (2);
		Assert.True (Printed ("open https://www.facebook.com/studio.example") && Printed ("open https://studio.example/rate"));
		free.pop.SetActive (false);
		free.click (4);
		Assert.False (free.pop.activeSelf);
		Assert.Equal (2500, gc.coins);

		free.click (0);
		Assert.Equal (2500, gc.coins);
		// After a relaunch, offer 1 still shows as claimed and offer 3 does not, so claims are
		// saved.
		Launch ();
		Assert.True (Find ("free").transform.GetChild (1).GetChild (3).gameObject.activeSelf);
		Assert.False (Find ("free").transform.GetChild (3).GetChild (3).gameObject.activeSelf);
	}

	[Fact]
	public void J15_invite_and_ad_rewards () {
		gc.invitecoin ();
		gc.AddcoinsAds ();
		Assert.Equal (1200, gc.coins);
		Assert.Equal (2, output.ToString ().Split ('\n').Count (l => l == "sound getcoins"));
	}

	[Fact]
	public void J16_buying_a_form_needs_the_level_and_the_coins () {
		gc.activeSkin (3);
		Assert.Equal ("Level 3 is required to upgrade to previous level 2", Label (gc.popupskin.transform.GetChild (1).GetChild (0)));
		Assert.Equal (0, gc.num_active_skin);

		// Form 1 costs 400 of the 500 coins, is saved for character 0, and unlocks box 1 while box
		// 2 stays locked.
		gc.activeSkin (1);
		Assert.Equal (100, gc.coins);
		Assert.Equal (1, PlayerPrefs.GetInt ("char_skin_0"));
		Assert.Equal ("Cool! You are Super Saiyan 1", Label (gc.popupskin.transform.GetChild (1).GetChild (0)));
		Assert.True (Printed ("sound cheer"));
		Transform skins = gc.grid_Skin.transform;
		Assert.True (!skins.GetChild (1).GetChild (0).gameObject.activeSelf && skins.GetChild (2).GetChild (0).gameObject.activeSelf);

		gc.activeSkin (2);
		Assert.True (gc.popup.activeSelf);
		Assert.Equal (1, gc.num_active_skin);
	}

	[Fact]
	public void J17_sale_shows_the_raised_prices () {
		// A 20 % sale shows 20 on both badges and, in the packs, hides the normal price and shows
		// the sale value with dotted thousands.
		gc.OnEnableSale (20);
		Assert.Equal ("20", Label (gc.sale1.transform.GetChild (0)));
		Assert.Equal ("20", Label (gc.sale2.transform.GetChild (0).GetChild (0)));
		Transform first = gc.CoinsGird.transform.GetChild (2).GetChild (1), last = gc.CoinsGird.transform.GetChild (8).GetChild (1);
		Assert.False (first.GetChild (0).gameObject.activeSelf);
		Assert.Equal ("12.000", Label (first.GetChild (1).GetChild (1)));
		Assert.Equal ("7.800.000", Label (last.GetChild (1).GetChild (1)));
	}

	[Fact]
	public void J18_store_coins_add_the_sale_bonus () {
		// Pack 1 adds 10000; during the 20 % sale pack 2 adds 60000, reaching 70500.
		gc.Iap_Coins (1);
		Assert.Equal (10500, gc.coins);
		gc.OnEnableSale (20);
		gc.Iap_Coins (2);
		Assert.Equal (70500, gc.coins);
		Assert.True (Printed ("sound getcoins"));
	}

	[Fact]
	public void J19_removed_ads_stay_removed_for_7_days_or_for_good () {
		// -1 removes ads until a saved end date that is still ahead after a relaunch; an end date
		// a minute past no longer counts, while -2 removes them for good.
		gc.Iap_Coins (-1);
		Assert.True (CC_DevControl.Current.remove_ad);
		Launch ();
		Assert.True (CC_DevControl.Current.remove_ad);
		PlayerPrefs.SetString ("end_remove_ads_day", DateTime.Now.AddMinutes (-1).ToString ());
		Launch ();
		Assert.False (CC_DevControl.Current.remove_ad);
		gc.Iap_Coins (-2);
		Launch ();
		Assert.True (CC_DevControl.Current.remove_ad);
	}

	[Fact]
	public void J20_rating_and_links () {
		gc.openrate ();
		gc.openMoregame ();
		gc.openrate_test ();
		Assert.True (Printed ("open https://play.google.com/store/apps/details?id=com.studio.tapfighter"));
		Assert.True (Printed ("open https://play.google.com/store/apps/dev?id=DEVELOPER_ID"));
		Assert.True (Printed ("open https://studio.example/rate"));
		gc.numRate = 7;
		gc.resetRate ();
		Assert.Equal (0, gc.numRate);
		Assert.Equal ("0", PlayerPrefs.GetString ("rate"));
	}

	[Fact]
	public void J21_coin_labels_put_a_dot_every_three_digits () {
		gc.coins = 1234567;
		Run (0.1f);
		Assert.Equal ("1.234.567", Label (Find ("coins").transform));
		Assert.Equal ("100.000", Label (Find ("bank").transform));
	}

	[Fact]
	public void J22_items_move_left_until_the_border () {
		// Items move left at about 500 per second, from 700 to about 200 in 1 s; the contact point
		// -1060 is 1760 away, about 3.52 s, so the item is alive at 3.4 s and gone at 3.6 s.
		GameObject item = UnityEngine.Object.Instantiate (gc.item_prefabs [0]);
		item.transform.SetParent (gc.pool_items.transform);
		item.transform.localPosition = new Vector2 (700, 0);
		Run (1);
		Assert.InRange (item.transform.localPosition.x, 199, 201);
		Run (2.4f);
		Assert.True (item);
		Run (0.2f);
		Assert.False (item);
	}

	[Fact]
	public void J23_explosion_and_fade () {
		GameObject ex = Find ("explosion");
		// Load already ran one frame, so the 1 s lifetime ends between the times 0.92 s and 1.12
		// s.
		Run (0.9f);
		Assert.True (ex);
		Run (0.2f);
		Assert.False (ex);
		Find ("fade").GetComponent<fade> ().faded ();
		Assert.False (Find ("fade").activeSelf);
	}

	[Fact]
	public void J24_map_labels_show_the_level_number () {
		// Cell 11 is Level(12), so its label reads 12.
		Assert.Equal ("12", Label (gc.grid_enemy_notfull.transform.GetChild (11).GetChild (1)));
	}
}
