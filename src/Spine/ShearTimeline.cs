/*
 * Animates a bone's shear from keyframes stored as (time, x, y) triples. Keyed values are added to
 * the bone's setup shear, and the result is blended in by alpha.
 */
namespace Spine {
public class ShearTimeline : TranslateTimeline {
	public ShearTimeline (int frameCount) : base(frameCount) {
	}

	override public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
		float[] frames = this.frames;
		if (time < frames[0]) return; // Time is before first frame.

		Bone bone = skeleton.bones.Items[this.boneIndex];

		if (time >= frames[frames.Length - 3]) { // Time is after last frame.
			bone.shearX += (bone.data.shearX + frames[frames.Length + PREV_X] - bone.shearX) * alpha;
			bone.shearY += (bone.data.shearY + frames[frames.Length + PREV_Y] - bone.shearY) * alpha;
			return;
		}

		// Interpolate between the previous frame and the current frame.
		int i = Animation.binarySearch(frames, time, 3);
		float prevX = frames[i + PREV_X];
		float prevY = frames[i + PREV_Y];
		float frameTime = frames[i];
		float percent = GetCurvePercent(i / 3 - 1, 1 - (time - frameTime) / (frames[i + PREV_TIME] - frameTime));

		// A keyed 10 on a setup shear of 5 targets 15; with alpha 0.5, a current shear of 5 moves
		// to 10.
		bone.shearX += (bone.data.shearX + (prevX + (frames[i + X] - prevX) * percent) - bone.shearX) * alpha;
		bone.shearY += (bone.data.shearY + (prevY + (frames[i + Y] - prevY) * percent) - bone.shearY) * alpha;
	}
}
}
