// Stand-in for the Spine skeleton animation runtime: a skeleton keeps the name of the animation
// it plays and of its skin, and draws nothing.
namespace Spine
{
	public class AnimationState
	{
		public string current;

		public void SetAnimation(int trackIndex, string animationName, bool loop) { current = animationName; }
	}

	public class Skeleton
	{
		public string skin;

		public void SetSkin(string skinName) { skin = skinName; }
	}
}

namespace Spine.Unity
{
	public class SkeletonAnimation : UnityEngine.MonoBehaviour
	{
		public Spine.AnimationState state = new Spine.AnimationState();
		public Spine.Skeleton skeleton = new Spine.Skeleton();
	}
}
