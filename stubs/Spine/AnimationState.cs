// Stand-in for the Spine runtime's AnimationState, written from the game's callers: each track plays a named
// animation for 1 s, raises Complete at its end, loops if asked and else holds.
// It poses nothing. Not the Spine runtime.
using System.Collections.Generic;

namespace Spine {
	public class AnimationState {
		public delegate void CompleteDelegate (AnimationState state, int trackIndex, int loopCount);
		public delegate void EventDelegate (AnimationState state, int trackIndex, Event e);
		public event CompleteDelegate Complete;
		public event EventDelegate Event;

		internal class Track {
			internal string name;
			internal bool loop, done;
			internal float time;
			internal int loops;
		}

		readonly List<Track> tracks = new List<Track>();

		public void SetAnimation (int trackIndex, string animationName, bool loop) {
			while (tracks.Count <= trackIndex) tracks.Add(null);
			tracks[trackIndex] = new Track { name = animationName, loop = loop };
		}

		public void ClearTrack (int trackIndex) {
			if (trackIndex < tracks.Count) tracks[trackIndex] = null;
		}

		internal Track current (int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

		/// <summary>Advances every track; a handler may set another animation on its track.</summary>
		public void Update (float delta) {
			for (int i = 0; i < tracks.Count; i++) {
				Track t = tracks[i];
				if (t == null || t.done) continue;
				t.time += delta;
				if (t.time < 1) continue;
				if (t.loop) t.time -= 1; else t.done = true;
				t.loops++;
				if (Complete != null) Complete(this, i, t.loops);
			}
		}

		/// <summary>The names of the animations on the tracks.</summary>
		public override string ToString () {
			List<string> names = new List<string>();
			foreach (Track t in tracks) if (t != null) names.Add(t.name);
			return names.Count == 0 ? "<none>" : string.Join(", ", names);
		}
	}
}
