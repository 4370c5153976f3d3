using UnityEngine;

/// <summary>
/// The menu layout: its music, and the exit dialogue that Escape opens.
/// </summary>
public class MenuController : BaseController
{
	public static MenuController Instance;

	public AudioSource music;
	public GameObject exitDialogue;

	private void Awake()
	{
		Instance = this;
	}

	public override void Init()
	{
		exitDialogue.SetActive(false);
		AudioController.PlayMusic(music, music.clip, true);
	}

	public override void Release()
	{
		AudioController.StopMusic(music);
	}

	public override void Process()
	{

	}

	public override void OnEsc()
	{
		ShowExitDialogue();
	}

	/// <summary>
	/// Shows the exit dialogue, or hides it when it is shown.
	/// </summary>
	public void ShowExitDialogue()
	{
		exitDialogue.SetActive(!exitDialogue.activeSelf);
	}
}
