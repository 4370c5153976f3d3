using System.Linq;
using UnityEngine;

/// <summary>
/// Reads one touch each frame and hands it to the InputBase under it, front-most (lowest z) first;
/// moves and the release go to the one holding focus.
/// </summary>
public class InputManager : MonoBehaviour
{
	public static InputManager Instance;

	InputBase focused;
	Vector3 lastTouch;
	Vector3 delta;

	private void Awake()
	{
		Instance = this;
	}

	private void Update()
	{
		Vector3 touch = GetTouchPosition();
		delta = touch - lastTouch;
		lastTouch = touch;

		if(Input.GetMouseButtonDown(0))
		{
			delta = Vector3.zero;

			foreach(Collider2D hit in Physics2D.OverlapPointAll(touch).OrderBy(c => c.transform.position.z))
			{
				InputBase target = hit.GetComponent<InputBase>();
				if(target != null && target.enabled && target.OnTouchDown(touch))
					break;
			}
		}
		else if(Input.GetMouseButton(0))
		{
			if(focused != null && delta != Vector3.zero)
				focused.OnTouchMove(touch);
		}
		else if(Input.GetMouseButtonUp(0) && focused != null)
		{
			focused.OnTouchUp(touch);
		}
	}

	/// <summary>
	/// A different previous holder of focus is told that it lost it.
	/// </summary>
	public void SetFocus(InputBase target)
	{
		if(focused != null && focused != target)
			focused.OnTouchExit(GetTouchPosition());

		focused = target;
	}

	public void RemoveFocus(InputBase target)
	{
		if(focused == target)
			focused = null;
	}

	/// <summary>
	/// The touch in world space, at the camera's z.
	/// </summary>
	public Vector3 GetTouchPosition()
	{
		return Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	/// <summary>
	/// How far the touch moved in world space since the last frame.
	/// </summary>
	public Vector3 GetDeltaPosition()
	{
		return delta;
	}
}
