/*
 * Animates path-constraint spacing from keyframes stored as (time, value) pairs, mixed into the
 * current spacing by alpha.
 */
namespace Spine {
public class PathConstraintSpacingTimeline : PathConstraintPositionTimeline {
	public PathConstraintSpacingTimeline (int frameCount) : base(frameCount) {
	}

	override public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha) {
		float[] frames = this.frames;
		if (time < frames[0]) return; // Time is before first frame.

		PathConstraint constraint = skeleton.pathConstraints.Items[this.pathConstraintIndex];
		if (time >= frames[frames.Length - 2]) { // Time is after last frame.
			int i = frames.Length;
			constraint.spacing += (frames[i - 1] - constraint.spacing) * alpha;
			return;
		}

		// Interpolate between the previous frame and the current frame.
		int frame = Animation.binarySearch(frames, time, 2);
		float prevValue = frames[frame - 1];
		float frameTime = frames[frame];
		// The linear position between frames: with previous time 1, next time 2 and time 1.25, it
		// gives 1 - (-0.75 / -1) = 0.25, which the segment's curve then shapes.
		float percent = GetCurvePercent(frame / 2 - 1,
			1 - (time - frameTime) / (frames[frame - 2] - frameTime));

		float value = prevValue + (frames[frame + 1] - prevValue) * percent;
		// Alpha 1 sets the value outright; alpha 0.5 with spacing 0 and value 20 gives 10.
		constraint.spacing += (value - constraint.spacing) * alpha;
	}
}
}
