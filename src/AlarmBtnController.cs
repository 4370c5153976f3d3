using UnityEngine;

/// <summary>
/// The siren button of the road: a tap turns the looping siren on or off.
/// </summary>
public class AlarmBtnController : MonoBehaviour
{
	public AudioSource siren;

	public void Init()
	{
		AudioController.StopStream(siren);
	}

	public void AlarmTap()
	{
		if(siren.isPlaying)
			AudioController.StopStream(siren);
		else
			AudioController.PlayStream(siren, siren.clip, true);
	}
}
