using UnityEngine;

/// <summary>
/// The pause table that the road and the fire share: while shown, time and audio stand still.
/// </summary>
public class PauseModule : MonoBehaviour
{
	public bool isActive;

	public void Init()
	{
		isActive = false;
		gameObject.SetActive(false);
	}

	public void On()
	{
		isActive = true;
		gameObject.SetActive(true);
		Time.timeScale = 0;
		AudioController.Pause(true);
	}

	public void Off()
	{
		isActive = false;
		gameObject.SetActive(false);
		Time.timeScale = 1;
		AudioController.Pause(false);
	}
}
