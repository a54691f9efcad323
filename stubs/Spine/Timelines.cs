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
		public float[] frames;

		protected CurveTimeline (int frameCount, int entries) {
			frames = new float[frameCount * entries];
		}

		/// <summary>Linear: the stand-in's timelines have no curves.</summary>
		public float GetCurvePercent (int frameIndex, float percent) {
			return percent < 0 ? 0 : percent > 1 ? 1 : percent;
		}

		public abstract void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha);
	}

	/// <summary>Keys are (time, x, y).</summary>
	public abstract class TranslateTimeline : CurveTimeline {
		protected const int PREV_TIME = -3, PREV_X = -2, PREV_Y = -1, X = 1, Y = 2;
		public int boneIndex;

		public TranslateTimeline (int frameCount) : base(frameCount, 3) {
		}
	}

	/// <summary>Keys are (time, value).</summary>
	public abstract class PathConstraintPositionTimeline : CurveTimeline {
		public int pathConstraintIndex;

		public PathConstraintPositionTimeline (int frameCount) : base(frameCount, 2) {
		}
	}
}
