// Stand-ins for Unity's UI (UnityEngine.UI), Unity Analytics (UnityEngine.Analytics), TextMesh Pro
// (TMPro) and DOTween (DG.Tweening): the components hold what the screen would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
		public float fillAmount = 1;
		public void SetNativeSize () { }
	}

	public class Text : Component {
		public string text = "";
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent (string name, IDictionary<string, object> data) {
			Console.WriteLine ("analytics " + name + string.Concat (data.Select (p => " " + p.Key + "=" + p.Value)));
		}
	}
}

namespace TMPro {
	public class TextMeshProUGUI : Component {
		public string text = "";
	}
}

namespace DG.Tweening {
	public class DOTweenAnimation : Component {
		public bool playing;
		public void DOPlay () { playing = true; }
		public void DORewind () { playing = false; }
	}
}
