using UnityEngine;

/// <summary>
/// A touch target: InputManager sends it the touch that lands on its collider, then the moves and
/// the release while it holds focus. Each handler answers whether it took the touch.
/// </summary>
public abstract class InputBase : MonoBehaviour
{
	protected bool focus;

	public virtual bool OnTouchDown(Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchUp(Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchMove(Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchExit(Vector2 point)
	{
		return false;
	}
}
