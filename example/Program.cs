using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Spine.Unity;

/// <summary>
/// Loads the scene, then reads a command a line: "wait S", "show NAME", "NAME METHOD [N]" or
/// "quit". A status line follows each.
/// </summary>
public static class Program {

	public static void Main () {
		Scene.Load ();
		Status ();
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length < 2) continue;
			GameObject go = GameObject.Find (w [0] == "show" ? w [1] : w [0]);
			if (w [0] == "wait") Engine.Run (float.Parse (w [1]));
			else if (!go) Console.WriteLine ("no object " + line);
			else if (w [0] == "show") Show (go.transform, "");
			else Press (go, w [1], w.Length > 2 ? new object[] { int.Parse (w [2]) } : null);
			Status ();
		}
	}

	/// <summary>Calls the public method of the object's component that has it, as its button would.</summary>
	static void Press (GameObject go, string method, object[] args) {
		foreach (Component c in go.GetComponents<Component> ()) {
			MethodInfo m = c.GetType ().GetMethod (method);
			if (m == null) continue;
			Engine.Guard (() => m.Invoke (c, args));
			return;
		}
		Console.WriteLine ("no method " + method + " on " + go.name);
	}

	/// <summary>Prints the active part of the subtree: texts, sprites, fill, skeleton animation and skin.</summary>
	static void Show (Transform t, string indent) {
		if (!t.gameObject.activeSelf) return;
		string s = indent + t.gameObject.name;
		foreach (Component c in t.gameObject.GetComponents<Component> ()) {
			if (c is Text text) s += " \"" + text.text + "\"";
			if (c is TextMeshProUGUI tmp) s += " \"" + tmp.text + "\"";
			if (c is Image img) s += " sprite=" + img.sprite?.name + " fill=" + img.fillAmount;
			if (c is SkeletonAnimation sk) s += " anim=" + sk.state.current?.Animation.Name + " skin=" + sk.Skeleton.skin;
		}
		Console.WriteLine (s);
		foreach (Transform child in t) Show (child, indent + "  ");
	}

	static void Status () {
		game_controller g = game_controller.current;
		Console.WriteLine ("t=" + Time.time.ToString ("0.##") + " state=" + g.GameStatus + " level=" + g.current_level + " best=" + g.maxlevelactive
			+ " coins=" + GameObject.Find ("coins").GetComponent<TextMeshProUGUI> ().text + " form=" + g.cur_skin + "/" + g.num_active_skin + " char=" + g.char_id);
	}
}
