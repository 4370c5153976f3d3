using UnityEngine;

/// <summary>
/// A layout of the game; GameManager shows one at a time, drives it and hands it the escape key.
/// </summary>
public abstract class BaseController : MonoBehaviour
{
	public abstract void Init();

	public abstract void Release();

	public abstract void Process();

	public abstract void OnEsc();
}
