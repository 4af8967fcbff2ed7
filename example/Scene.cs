/*
 * Creates in code the object tree the scripts and tests rely on, and wires each script field to
 * its object. Callers reach objects by GetChild index, so creation order is part of the contract:
 * a child added ahead of others shifts every later index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Spine.Unity;

/// <summary>
/// Builds the scene that the scripts reach into, at the child paths they index, and runs its
/// first frame: what the engine does when it loads the game's scene.
/// </summary>
public static class Scene {

	/// <summary>
	/// Sets only the object's own flag; Step wakes a script only when every parent is active too.
	/// </summary>
	static GameObject O (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		if (parent) go.transform.SetParent (parent.transform);
		go.SetActive (active);
		return go;
	}

	static T C<T> (string name, GameObject parent, bool active = true) where T : Component, new() {
		return O (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Children come in creation order: Kids(x, 3, "aura") gives aura0 to aura2 as children 0 to 2.
	/// </summary>
	static GameObject[] Kids (GameObject parent, int n, string name, bool active = true) {
		return Enumerable.Range (0, n).Select (i => O (name + i, parent, active)).ToArray ();
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// endEvent is the one event the AnimationState raises when the animation reaches Duration.
	/// </summary>
	static Spine.Animation Anim (string name, float duration, string endEvent = null) {
		return new Spine.Animation { Name = name, Duration = duration, endEvent = endEvent };
	}

	public static void Load () {
		// Clears what an earlier Load built; PlayerPrefs stay, so calling Load again acts as a
		// relaunch.
		Engine.Reset ();
		Application.identifier = "com.studio.tapfighter";
		GameObject ui = O ("canvas");
		game_controller gc = C<game_controller> ("game", null);

		gc.Pa_main = O ("Pa_main", ui);
		gc.Pa_Over = O ("Pa_Over", ui, false);
		Kids (gc.Pa_Over, 2, "decor");
		// rows is child 2 of Pa_Over; in it the heads are 0 and 1, total 2, bonus 3, earned 4 and
		// buttons 5.
		GameObject rows = O ("rows", gc.Pa_Over);
		Kids (rows, 2, "head");
		C<TextMeshProUGUI> ("total", rows);
		C<TextMeshProUGUI> ("value", O ("bonus", rows));
		C<TextMeshProUGUI> ("value", O ("earned", rows));
		GameObject buttons = O ("buttons", rows);
		O ("btn_ok", buttons);
		gc.btn_x2coin = O ("btn_x2coin", buttons);

		gc.Title_endgame = C<TextMeshProUGUI> ("Title_endgame", ui);
		gc.popup_endgame = O ("popup_endgame", ui, false);
		C<DOTweenAnimation> ("banner_victory", gc.popup_endgame);
		C<DOTweenAnimation> ("banner_gameover", gc.popup_endgame);

		// the character: skeletons, laser, shadow and three auras, with a skeleton per character
		gc.Character = O ("Character", ui);
		PlayerController player = gc.Character.AddComponent<PlayerController> ();
		GameObject skeletons = O ("skeletons", gc.Character);
		// laser is child 1 of Character; the tests expect it hidden after a defeat.
		O ("laser", gc.Character);
		O ("shadow", gc.Character);
		Kids (O ("auras", gc.Character), 3, "aura");
		// Both skeletons share this list, and each builds its own lookup in Awake; skill_start has
		// no end event, skill_end and the skills raise to_idle, and power_up raises to_idle_p.
		List<Spine.Animation> anims = new List<Spine.Animation> {
			Anim ("idle", 1), Anim ("skill_start", 0.5f), Anim ("skill_end", 0.5f, "to_idle"),
			Anim ("skill_1", 1, "to_idle"), Anim ("skill_2", 1, "to_idle"), Anim ("lose", 1), Anim ("power_up", 1.5f, "to_idle_p")
		};
		player.chars = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// Only char0 starts active, so char1's scripts get no Awake until it is shown.
			player.chars [i] = O ("char" + i, skeletons, i == 0);
			player.chars [i].AddComponent<SkeletonAnimation> ().skeletonData = anims;
			char_anim ca = player.chars [i].AddComponent<char_anim> ();
			ca.Hand_R = O ("Hand_R", player.chars [i], false);
			ca.Hand_L = O ("Hand_L", player.chars [i], false);
			ca.genki = O ("genki", player.chars [i], false);
			ca.Idle = "idle"; ca.skill_start = "skill_start"; ca.skill_end = "skill_end"; ca.skill_1 = "skill_1";
			ca.skill_2 = "skill_2"; ca.Lose = "lose"; ca.upPower = "power_up";
		}

		// the menus: characters (picture, name, lock, selection mark), skins, pictures, sale and coin packs
		gc.grid_char = O ("grid_char", ui);
		foreach (GameObject cell in Kids (gc.grid_char, 2, "char_cell"))
			Kids (cell, 4, "part");
		gc.charname = new string[] { "Vien", "Trung" };
		gc.CharName = C<TextMeshProUGUI> ("CharName", ui);
		gc.char_img = new Image[] { C<Image> ("char_img0", ui), C<Image> ("char_img1", ui) };
		gc.btn_upPower = O ("btn_upPower", ui);
		gc.PriceSkin = new int[] { 0, 400, 2000, 8000 };
		gc.grid_Skin = O ("skins", ui);
		gc.grid_Skin.AddComponent<ListPositionCtrl> ();
		// PriceSkin.Length + 1 gives 5 boxes, each with its lock as child 0.
		foreach (GameObject box in Kids (gc.grid_Skin, gc.PriceSkin.Length + 1, "skin"))
			O ("lock", box);
		gc.Skill = O ("Skill", ui).transform;
		Kids (gc.Skill.gameObject, 2, "skills", false);
		gc.sale1 = O ("sale1", ui, false);
		C<Text> ("per", gc.sale1);
		gc.sale2 = O ("sale2", ui, false);
		C<Text> ("per", O ("badge", gc.sale2));
		gc.CoinsGird = O ("CoinsGird", ui);
		Kids (gc.CoinsGird, 2, "head");
		// After two heads, pack k is child k + 2; its price is child 1, with normal at 0 and the
		// hidden sale at 1, whose value is child 1.
		foreach (GameObject pack in Kids (gc.CoinsGird, 7, "pack")) {
			O ("icon", pack);
			GameObject price = O ("price", pack);
			O ("normal", price);
			GameObject sale = O ("sale", price, false);
			O ("tag", sale);
			C<TextMeshProUGUI> ("value", sale);
		}
		gc.popupskin = O ("popupskin", ui, false);
		O ("bg", gc.popupskin);
		C<Text> ("message", O ("box", gc.popupskin));
		gc.popup = O ("popup", ui, false);
		gc.popupRate = O ("popupRate", ui, false);
		gc.BG_menu = O ("BG_menu", ui);
		gc.BG_ingame = O ("BG_ingame", ui, false);
		gc.menuIngame = O ("menuIngame", ui, false);

		// the boss map: two grids of 69 cells "Level(n)" with five icons and a label, two maps, the fight's boss panel
		GameObject[] grids = { O ("grid_enemy_notfull", ui), O ("grid_enemy_full", ui, false) };
		// Only the first grid starts active. Cell i is Level(i+1), with icons as child 0 and the
		// label as child 1, so cell 11 is Level(12).
		foreach (GameObject grid in grids)
			for (int i = 0; i < 69; i++) {
				GameObject cell = O ("Level(" + (i + 1) + ")", grid);
				GameObject icons = O ("icons", cell);
				for (int k = 0; k < 5; k++) C<Image> ("icon" + k, icons);
				C<Text> ("label", cell).gameObject.AddComponent<levelboss> ().lv = cell;
			}
		gc.grid_enemy_notfull = grids [0];
		gc.grid_enemy_full = grids [1];
		gc.enemy_map_notfull = O ("enemy_map_notfull", ui).transform;
		gc.enemy_map_full = O ("enemy_map_full", ui).transform;
		foreach (Transform map in new[] { gc.enemy_map_notfull, gc.enemy_map_full })
			for (int k = 0; k < 5; k++) C<Image> ("slot" + k, map.gameObject);
		// Children: 0 holds the count text, 1 a frame with the health bar, 2 a frame with the boss
		// icon.
		gc.enemy_menu = O ("enemy_menu", ui);
		C<Text> ("count", O ("bosses", gc.enemy_menu));
		C<Image> ("bar", O ("frame", O ("health", gc.enemy_menu)));
		C<Image> ("icon", O ("frame", O ("boss", gc.enemy_menu)));
		gc.poolEnemy = O ("poolEnemy", ui);
		gc.pool_items = O ("pool_items", ui);
		GameObject border = O ("border", ui);
		// With the border at x -1100 and a 20 by 2000 box, a 60-wide item touches it once its
		// centre is within 40 of it, that is below x -1060.
		border.tag = "border";
		border.transform.localPosition = new Vector2 (-1100, 0);
		border.AddComponent<Collider2D> ().size = new Vector2 (20, 2000);

		// the prefabs, kept in an inactive holder: 21 bosses, 4 items and the coin item
		GameObject prefabs = O ("prefabs", null, false);
		// The holder is inactive, so templates never run; Instantiate copies a template's own
		// active flag, so clones placed under the active pools do run.
		gc.Enemy_prefabs = Kids (prefabs, 21, "boss");
		foreach (GameObject boss in gc.Enemy_prefabs) boss.AddComponent<EnemyController> ();
		gc.item_prefabs = Kids (prefabs, 5, "item");
		foreach (GameObject item in gc.item_prefabs) {
			item.AddComponent<itemsScript> ();
			item.AddComponent<Collider2D> ().size = new Vector2 (60, 60);
		}

		// free coin offers (icon, label, offer, claimed mark) and their popup
		freescripts free = C<freescripts> ("free", ui);
		// Each offer has parts 0 to 2 and a hidden claimed mark as child 3.
		foreach (GameObject offer in Kids (free.gameObject, 4, "offer")) {
			Kids (offer, 3, "part");
			O ("claimed", offer, false);
		}
		free.pop = O ("free_popup", ui, false);
		C<Text> ("message", O ("box", free.pop));

		C<coins_numb> ("coins", ui).gameObject.AddComponent<TextMeshProUGUI> ();
		C<coins_numb> ("bank", ui).gameObject.AddComponent<TextMeshProUGUI> ().text = "100000";
		// With lifetime 1, the explosion goes about a second after Load (J23).
		C<explosion> ("explosion", ui).lifetime = 1;
		C<fade> ("fade", ui);

		soundbase sound = C<soundbase> ("sound", null);
		sound.efx = C<AudioSource> ("efx", sound.gameObject);
		sound.music = C<AudioSource> ("music", sound.gameObject);
		sound.multil_clip = Clip ("multil"); sound.single_clip = Clip ("single"); sound.kamehameha_clip = Clip ("kamehameha");
		sound.earncoins_clip = Clip ("earncoins"); sound.getcoins_clip = Clip ("getcoins"); sound.cheer_clip = Clip ("cheer");
		sound.ingame_music = Clip ("ingame");
		C<CC_DevControl> ("dev", null);
		C<CC_Ad> ("ads", null);

		// This frame runs Awake and Start of every active script, so handles such as
		// soundbase.current and CC_DevControl.Current are set when Load returns.
		Engine.Step ();
	}
}
