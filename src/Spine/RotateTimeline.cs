/*
 * Keyframed bone rotation for a skeleton animation. Frames are stored flat as time and angle
 * pairs, and Apply moves a bone's rotation toward its setup rotation plus the keyed angle, blended
 * by alpha.
 */
namespace Spine {
	public class RotateTimeline : CurveTimeline {
		protected const int PREV_FRAME_TIME = -2;
		protected const int FRAME_VALUE = 1;

		internal int boneIndex;
		internal float[] frames; // time, angle, ...

		public RotateTimeline (int frameCount)
			: base(frameCount)
		{
			// There are two floats per frame, so frameCount << 1 equals frameCount * 2.
			frames = new float[frameCount << 1];
		}

		public int BoneIndex { get { return boneIndex; } set { boneIndex = value; } }
		public float[] Frames { get { return frames; } set { frames = value; } }

		/// <param name="frameIndex">in [0, frameCount]</param>
		public void SetFrame (int frameIndex, float time, float angle) {
			frameIndex *= 2;
			frames[frameIndex] = time;
			frames[frameIndex + 1] = angle;
		}

		override public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
			float[] frames = this.frames;
			if (time < frames[0]) return; // Time is before first frame.

			Bone bone = skeleton.bones.Items[boneIndex];

			if (time >= frames[frames.Length - 2]) { // Time is after last frame.
				// Keyed angles are offsets from the setup rotation. The difference is wrapped into
				// [-180, 180] so the bone turns the short way.
				float amount = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
				while (amount > 180)
					amount -= 360;
				while (amount < -180)
					amount += 360;
				bone.rotation += amount * alpha;
				return;
			}

			// Interpolate between the previous frame and the current frame.
			int frameIndex = Animation.binarySearch(frames, time, 2);
			float prevFrameValue = frames[frameIndex - 1];
			float frameTime = frames[frameIndex];
			// frameIndex is the later frame. For example, frames at times 1 and 2 with time 1.25
			// give 1 - (-0.75 / -1) = 0.25.
			float percent = 1 - (time - frameTime) / (frames[frameIndex + PREV_FRAME_TIME] - frameTime);
			percent = GetCurvePercent((frameIndex >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			float amount2 = frames[frameIndex + FRAME_VALUE] - prevFrameValue;
			// Wrapping the key delta makes a change from 170 to -170 a 20-degree turn instead of a
			// -340-degree one.
			while (amount2 > 180)
				amount2 -= 360;
			while (amount2 < -180)
				amount2 += 360;
			amount2 = bone.data.rotation + (prevFrameValue + amount2 * percent) - bone.rotation;
			while (amount2 > 180)
				amount2 -= 360;
			while (amount2 < -180)
				amount2 += 360;
			bone.rotation += amount2 * alpha;
		}
	}
}
