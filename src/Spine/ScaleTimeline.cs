/*
 * Animates a bone's scale from keyframes stored as (time, x, y) triples. Keyed values multiply the
 * bone's setup scale, and the result is blended in by alpha.
 */
namespace Spine {
public class ScaleTimeline : TranslateTimeline {
	public ScaleTimeline (int frameCount) : base(frameCount) {
	}

	override public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
		float[] frames = this.frames;
		if (time < frames[0]) return; // Time is before first frame.

		Bone bone = skeleton.bones.Items[this.boneIndex];

		if (time >= frames[frames.Length - 3]) { // Time is after last frame.
			bone.scaleX += (bone.data.scaleX * frames[frames.Length + PREV_X] - bone.scaleX) * alpha;
			bone.scaleY += (bone.data.scaleY * frames[frames.Length + PREV_Y] - bone.scaleY) * alpha;
			return;
		}

		// Interpolate between the previous frame and the current frame.
		int i = Animation.binarySearch(frames, time, 3);
		float prevX = frames[i + PREV_X];
		float prevY = frames[i + PREV_Y];
		float frameTime = frames[i];
		float percent = GetCurvePercent(i / 3 - 1, 1 - (time - frameTime) / (frames[i + PREV_TIME] - frameTime));

		// A keyed 2 on a setup scale of 0.5 targets 1; with alpha 0.5, a current scale of 0.5
		// moves to 0.75.
		bone.scaleX += (bone.data.scaleX * (prevX + (frames[i + X] - prevX) * percent) - bone.scaleX) * alpha;
		bone.scaleY += (bone.data.scaleY * (prevY + (frames[i + Y] - prevY) * percent) - bone.scaleY) * alpha;
	}
}
}
