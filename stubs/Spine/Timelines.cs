// Stand-in for the Spine runtime's base timelines (curve fraction, TranslateTimeline,
// PathConstraintPositionTimeline) and Animation.binarySearch, written from the timelines in src/Spine.
// Not the Spine runtime.
namespace Spine {
	public static class Animation {
		/// <summary>The index of the first key (keys are step floats apart, time first) later than target, but
		/// never the first key nor past the last.</summary>
		public static int binarySearch (float[] values, float target, int step) {
			int low = 1, high = values.Length / step - 1;
			while (low < high) {
				int mid = (low + high) / 2;
				if (values[mid * step] > target) high = mid; else low = mid + 1;
			}
			return low * step;
		}
	}

	public abstract class CurveTimeline {
		bool[] stepped;
		public float[] frames;

		protected CurveTimeline (int frameCount, int entries) {
			frames = new float[frameCount * entries];
			stepped = new bool[System.Math.Max(frameCount - 1, 0)];
		}

		/// <summary>The segment after key frameIndex holds the earlier key's value instead of easing.</summary>
		public void SetStepped (int frameIndex) { stepped[frameIndex] = true; }

		/// <summary>Linear unless the segment is stepped.</summary>
		public float GetCurvePercent (int frameIndex, float percent) {
			if (stepped[frameIndex]) return 0;
			return percent < 0 ? 0 : percent > 1 ? 1 : percent;
		}

		public abstract void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha);
	}

	/// <summary>Keys are (time, x, y); the values add to the bone's setup position.</summary>
	public class TranslateTimeline : CurveTimeline {
		protected const int PREV_TIME = -3, PREV_X = -2, PREV_Y = -1, X = 1, Y = 2;
		public int boneIndex;

		public TranslateTimeline (int frameCount) : base(frameCount, 3) {
		}

		override public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
			if (time < frames[0]) return;
			Bone bone = skeleton.bones.Items[boneIndex];
			float x, y;
			if (time >= frames[frames.Length - 3]) {
				x = frames[frames.Length + PREV_X];
				y = frames[frames.Length + PREV_Y];
			} else {
				int i = Animation.binarySearch(frames, time, 3);
				float percent = GetCurvePercent(i / 3 - 1, 1 - (time - frames[i]) / (frames[i + PREV_TIME] - frames[i]));
				x = frames[i + PREV_X] + (frames[i + X] - frames[i + PREV_X]) * percent;
				y = frames[i + PREV_Y] + (frames[i + Y] - frames[i + PREV_Y]) * percent;
			}
			bone.x += (bone.data.x + x - bone.x) * alpha;
			bone.y += (bone.data.y + y - bone.y) * alpha;
		}
	}

	/// <summary>Keys are (time, position); the value replaces the constraint's position.</summary>
	public class PathConstraintPositionTimeline : CurveTimeline {
		public int pathConstraintIndex;

		public PathConstraintPositionTimeline (int frameCount) : base(frameCount, 2) {
		}

		override public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
			if (time < frames[0]) return;
			PathConstraint constraint = skeleton.pathConstraints.Items[pathConstraintIndex];
			float value;
			if (time >= frames[frames.Length - 2]) value = frames[frames.Length - 1];
			else {
				int i = Animation.binarySearch(frames, time, 2);
				float percent = GetCurvePercent(i / 2 - 1, 1 - (time - frames[i]) / (frames[i - 2] - frames[i]));
				value = frames[i - 1] + (frames[i + 1] - frames[i - 1]) * percent;
			}
			constraint.position += (value - constraint.position) * alpha;
		}
	}
}
