using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Counts seconds down in its text; at zero it stops and invokes timeIsOver.
/// </summary>
public class Timer : MonoBehaviour
{
	public float seconds;
	public Text text;
	public UnityEvent timeIsOver = new UnityEvent();

	float left;
	bool running;

	public void Init()
	{
		running = false;
		left = seconds;
		text.text = Mathf.CeilToInt(left).ToString();
	}

	public void StartTimer()
	{
		running = true;
	}

	public void StopTimer()
	{
		running = false;
	}

	private void Update()
	{
		if(!running)
			return;

		left = Mathf.Max(0, left - Time.deltaTime);
		text.text = Mathf.CeilToInt(left).ToString();

		if(left <= 0)
		{
			running = false;
			timeIsOver.Invoke();
		}
	}
}
