using UnityEngine;
using Spine.Unity;

/// <summary>
/// A window of a house: empty, burning, or with an animal waiting for the ladder.
/// </summary>
public class Window : MonoBehaviour
{
	/// <summary>
	/// True while an animal waits here to be rescued.
	/// </summary>
	public bool Personage_t;
	public SkeletonAnimation PersonageAnimation;
	/// <summary>
	/// What the ladder brings down.
	/// </summary>
	public Transform PersonageTransform;
	/// <summary>
	/// Shrinks while the hose's water lands on the window.
	/// </summary>
	public Transform fire;

	float fireLevel;

	/// <summary>
	/// kind 2 holds an animal with that skin, 1 a fire, 0 nothing.
	/// </summary>
	public void Init(int kind, string skin)
	{
		Personage_t = kind == 2;
		PersonageTransform.gameObject.SetActive(Personage_t);
		PersonageTransform.localPosition = Vector3.zero;
		PersonageAnimation.skeleton.SetSkin(skin);
		PersonageAnimation.state.SetAnimation(0, "Idle", true);

		fireLevel = kind == 1 ? 1 : 0;
		fire.gameObject.SetActive(kind == 1);
		fire.localScale = Vector3.one;
	}

	public void WindowTap()
	{
		FireLocation.Instance.TapToWindow(this);
	}

	/// <summary>
	/// The fire goes out after a second of water.
	/// </summary>
	private void Update()
	{
		Hose hose = FireLocation.Instance.hose;

		if(fireLevel > 0 && hose.IsActive && GetComponent<Collider2D>().OverlapPoint(hose.PointWater.position))
		{
			fireLevel -= Time.deltaTime;
			fire.localScale = Vector3.one * Mathf.Max(fireLevel, 0);

			if(fireLevel <= 0)
			{
				fire.gameObject.SetActive(false);
				Instantiate(FireLocation.Instance.PrefabFX, fire.position, Quaternion.identity);
				FireLocation.Instance.AddAchievement(false, true);
			}
		}
	}
}
