using UnityEngine;

/// <summary>
/// The garage layout: the fire engine waits while the player picks a fire on the map.
/// </summary>
public class Garage : BaseController
{
	public static Garage Instance;

	private void Awake()
	{
		Instance = this;
	}

	public override void Init()
	{
		MapController.Instance.CloseMap(true);
	}

	public override void Release()
	{

	}

	public override void Process()
	{

	}

	/// <summary>
	/// Escape returns to the menu.
	/// </summary>
	public override void OnEsc()
	{
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
	}

	public void GoToNextLocation()
	{
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Road);
	}
}
