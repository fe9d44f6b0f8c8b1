/*
 * Poses a one-bone skeleton with a two-key timeline, with keys at times 1 and 2, and checks the
 * bone's rotation and scale.
 */
using Spine;
using Xunit;

public class SpineTests
{
	static Bone Pose(BoneData setup, CurveTimeline timeline, float time)
	{
		Skeleton skeleton = new Skeleton();
		skeleton.bones.Add(new Bone(setup));
		timeline.Apply(skeleton, 0, time, null, 1);
		return skeleton.bones.Items[0];
	}

	static RotateTimeline Rotate(float from, float to)
	{
		RotateTimeline timeline = new RotateTimeline(2);
		timeline.SetFrame(0, 1, from);
		timeline.SetFrame(1, 2, to);
		return timeline;
	}

	static ScaleTimeline Scale(float x, float y)
	{
		ScaleTimeline timeline = new ScaleTimeline(2);
		timeline.SetFrame(0, 1, 1, 1);
		timeline.SetFrame(1, 2, x, y);
		return timeline;
	}

	[Fact]
	public void TimelinesPoseTheBoneHalfway()
	{
		// Going from 0 to 350 is a turn of -10, so halfway is -5. Scale keys multiply the setup
		// scale: 2 × 1.25 = 2.5 and 3 × 1.5 = 4.5.
		Assert.Equal(-5f, Pose(new BoneData(), Rotate(0, 350), 1.5f).rotation, 3);
		Bone scaled = Pose(new BoneData { scaleX = 2, scaleY = 3 }, Scale(1.5f, 2), 1.5f);
		Assert.Equal(2.5f, scaled.scaleX, 3);
		Assert.Equal(4.5f, scaled.scaleY, 3);
	}

	[Fact]
	public void PastTheLastFrameTheLastKeyHoldsAndBeforeTheFirstNothingMoves()
	{
		// At time 3 the last key holds: -10, and 2 × 1.5 = 3. At 0.5, before the first key, the
		// setup rotation of 30 is kept.
		Assert.Equal(-10f, Pose(new BoneData(), Rotate(0, 350), 3).rotation, 3);
		Assert.Equal(3f, Pose(new BoneData { scaleX = 2 }, Scale(1.5f, 2), 3).scaleX, 3);
		Assert.Equal(30f, Pose(new BoneData { rotation = 30 }, Rotate(90, 180), 0.5f).rotation, 3);
	}
}
