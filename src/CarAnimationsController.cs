using UnityEngine;

/// <summary>
/// Plays the road car's animations through its Animator's parameters.
/// </summary>
public class CarAnimationsController : MonoBehaviour
{
	Animator _animator;

	private void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	public void Init()
	{
		PlayAnimation(0);
		PlayAnimationCrash(0);
	}

	public void PlayAnimation(int numberAnimation)
	{
		_animator.SetInteger("Animation", numberAnimation);
	}

	public void PlayAnimationCrash(int animID)
	{
		_animator.SetInteger("Crash", animID);
	}
}
