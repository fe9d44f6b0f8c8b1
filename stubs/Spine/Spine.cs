// Stand-in for the Spine runtime's skeleton and timeline types that src/Spine/*.cs builds on: bones with a
// setup pose, and curve timelines whose curves are all linear (nothing sets another).
using System;

namespace Spine
{
	public class ExposedList<T>
	{
		public T[] Items = new T[0];

		public void Add(T item)
		{
			Array.Resize(ref Items, Items.Length + 1);
			Items[Items.Length - 1] = item;
		}
	}

	public class Event
	{
	}

	public class BoneData
	{
		public float rotation, scaleX = 1f, scaleY = 1f;
	}

	// A bone starts in its setup pose.
	public class Bone
	{
		public readonly BoneData data;
		public float rotation, scaleX, scaleY;

		public Bone(BoneData data)
		{
			this.data = data;
			rotation = data.rotation;
			scaleX = data.scaleX;
			scaleY = data.scaleY;
		}
	}

	public class Skeleton
	{
		public readonly ExposedList<Bone> bones = new ExposedList<Bone>();
	}

	public static class Animation
	{
		/// <summary>The index in values of the first frame whose time is past the target.</summary>
		public static int binarySearch(float[] values, float target, int step)
		{
			int low = 0, high = values.Length / step - 1;
			while (low < high)
			{
				int mid = (low + high) / 2;
				if (values[mid * step] > target)
					high = mid;
				else
					low = mid + 1;
			}
			return low * step;
		}
	}

	public abstract class CurveTimeline
	{
		protected CurveTimeline(int frameCount)
		{
		}

		public float GetCurvePercent(int frameIndex, float percent) { return percent; }

		public abstract void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha);
	}

	// Frames of time, x and y.
	public abstract class TranslateTimeline : CurveTimeline
	{
		protected internal int boneIndex;
		protected internal float[] frames;

		protected TranslateTimeline(int frameCount) : base(frameCount)
		{
			frames = new float[frameCount * 3];
		}

		public void SetFrame(int frameIndex, float time, float x, float y)
		{
			frames[frameIndex * 3] = time;
			frames[frameIndex * 3 + 1] = x;
			frames[frameIndex * 3 + 2] = y;
		}
	}
}
