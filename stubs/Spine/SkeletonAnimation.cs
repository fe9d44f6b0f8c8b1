// Stand-in for Spine.Unity's SkeletonAnimation: it keeps the current animation's name; an added animation
// follows after its delay in game time.
using UnityEngine;

namespace Spine
{
	public class AnimationState
	{
		string name, next;
		float nextAt;

		public string current
		{
			get
			{
				if (next != null && Time.time >= nextAt)
				{
					name = next;
					next = null;
				}
				return name;
			}
		}

		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			name = animationName;
			next = null;
		}

		public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			next = animationName;
			nextAt = Time.time + delay;
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public AnimationState state = new AnimationState();
		public float timeScale = 1f;

		public void Reset() { state = new AnimationState(); }
	}
}
