// Stand-in for the Spine runtime's skeleton (Skeleton, Bone, BoneData, PathConstraint, ExposedList, Event),
// written from the game's callers: only the members they use. It draws nothing. Not the Spine runtime.
using UnityEngine;

namespace Spine {
	/// <summary>A list whose backing array is open to the timelines.</summary>
	public class ExposedList<T> {
		public T[] Items = new T[4];
		public int Count;

		public void Add (T item) {
			if (Count == Items.Length) System.Array.Resize(ref Items, Count * 2);
			Items[Count++] = item;
		}
	}

	public class BoneData {
		public string name;
		public float scaleX = 1, scaleY = 1, shearX, shearY;
		public BoneData (string name) { this.name = name; }
	}

	public class Bone {
		public readonly BoneData data;
		public float scaleX, scaleY, shearX, shearY;
		public Bone (BoneData data) { this.data = data; SetToSetupPose(); }

		public void SetToSetupPose () {
			scaleX = data.scaleX; scaleY = data.scaleY; shearX = data.shearX; shearY = data.shearY;
		}
	}

	public class PathConstraint {
		public float spacing;
	}

	/// <summary>An event key fired by an animation; the stand-in's animations have none.</summary>
	public class Event {
	}

	public class Skeleton {
		public readonly ExposedList<Bone> bones = new ExposedList<Bone>();
		public readonly ExposedList<PathConstraint> pathConstraints = new ExposedList<PathConstraint>();
		public float R = 1, G = 1, B = 1, A = 1;
		public string skinName { get; private set; }

		public void SetToSetupPose () {
			for (int i = 0; i < bones.Count; i++) bones.Items[i].SetToSetupPose();
		}

		public Bone FindBone (string name) {
			for (int i = 0; i < bones.Count; i++) if (bones.Items[i].data.name == name) return bones.Items[i];
			return null;
		}

		public void SetSkin (string name) { skinName = name; }

		public void SetColor (Color c) { R = c.r; G = c.g; B = c.b; A = c.a; }
	}
}
