// Stand-in for the Spine runtime's engine component SkeletonAnimation (Spine.Unity), written from the game's
// callers: each frame it advances its AnimationState by Time.deltaTime times timeScale. It draws nothing.
// Not the Spine runtime.
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonAnimation : MonoBehaviour {
		public string initialSkinName;
		public bool loop;
		public float timeScale = 1;
		[SerializeField] string _animationName;
		Skeleton _skeleton;
		AnimationState _state;

		public Skeleton skeleton {
			get {
				if (_skeleton == null) {
					_skeleton = new Skeleton();
					if (!string.IsNullOrEmpty(initialSkinName)) _skeleton.SetSkin(initialSkinName);
				}
				return _skeleton;
			}
		}
		public Skeleton Skeleton { get { return skeleton; } }
		public AnimationState state { get { if (_state == null) _state = new AnimationState(); return _state; } }

		/// <summary>The animation on track 0; setting the one playing does nothing, else it plays with loop.</summary>
		public string AnimationName {
			get { AnimationState.Track t = state.current(0); return t == null ? null : t.name; }
			set {
				AnimationState.Track t = state.current(0);
				_animationName = value;
				if (t != null && t.name == value && !t.done) return;
				if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
				else state.SetAnimation(0, value, loop);
			}
		}

		void Awake () {
			if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
		}

		void Update () {
			state.Update(Time.deltaTime * timeScale);
		}
	}
}
