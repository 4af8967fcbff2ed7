// Stand-in for the Spine runtime (Spine, Spine.Unity): a placeholder skeleton whose animations
// each have a length and at most one event keyed at their end. The state plays what is set on
// track 0, raises Event when it reaches the key, and repeats a looping animation.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine {
	public class EventData { public string Name; }
	public class Event { public EventData Data; }
	public class Animation { public string Name; public float Duration; public string endEvent; }
	public class TrackEntry { public Animation Animation; public bool Loop; public float TrackTime; }
	public delegate void TrackEntryEventDelegate (TrackEntry trackEntry, Event e);

	public class Skeleton {
		public string skin = "default";
		public void SetSkin (string skinName) { skin = skinName; }
	}

	public class AnimationState {
		public event TrackEntryEventDelegate Event;
		public Dictionary<string, Animation> animations;
		public TrackEntry current;

		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			return current = new TrackEntry { Animation = animations [animationName], Loop = loop };
		}

		public void Update (float delta) {
			TrackEntry entry = current;
			if (entry == null || entry.TrackTime >= entry.Animation.Duration) return;
			entry.TrackTime += delta;
			if (entry.TrackTime < entry.Animation.Duration - 0.001f) return;
			if (entry.Loop) entry.TrackTime = 0;
			if (entry.Animation.endEvent != null)
				Event?.Invoke (entry, new Spine.Event { Data = new EventData { Name = entry.Animation.endEvent } });
		}
	}
}

namespace Spine.Unity {
	public class SpineAnimation : Attribute { }

	public class SkeletonAnimation : MonoBehaviour {
		public List<Spine.Animation> skeletonData;
		public Spine.AnimationState state;
		public Skeleton Skeleton;

		void Awake () {
			state = new Spine.AnimationState { animations = new Dictionary<string, Spine.Animation> () };
			skeletonData.ForEach (a => state.animations [a.Name] = a);
			Skeleton = new Skeleton ();
		}

		void Update () {
			state.Update (Time.deltaTime);
		}
	}
}
