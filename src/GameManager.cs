using UnityEngine;

/// <summary>
/// Shows one layout at a time: Release and hide the current one, show and Init the next.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum Scenes
	{
		Menu,
		Garage,
		Road,
		Fire,
		ChoiceApparatus
	}

	/// <summary>
	/// The layout shown now; OnEsc points at its escape handler.
	/// </summary>
	public class Layout
	{
		public BaseController controller;
		public System.Action OnEsc;
	}

	public static GameManager Instance;

	/// <summary>
	/// One layout for each entry of Scenes, in its order.
	/// </summary>
	public BaseController[] layouts;

	public Layout gLayout = new Layout();

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		for(int i = 0; i < layouts.Length; i++)
			layouts[i].gameObject.SetActive(false);

		LayoutTransition(Scenes.Menu);
	}

	/// <summary>
	/// Escape is the phone's back key.
	/// </summary>
	private void Update()
	{
		gLayout.controller.Process();

		if(Input.GetKeyDown(KeyCode.Escape) && gLayout.OnEsc != null)
			gLayout.OnEsc();
	}

	public void LayoutTransition(Scenes scene)
	{
		if(gLayout.controller != null)
		{
			gLayout.controller.Release();
			gLayout.controller.gameObject.SetActive(false);
		}

		gLayout.controller = layouts[(int)scene];
		gLayout.controller.gameObject.SetActive(true);
		gLayout.controller.Init();
		gLayout.OnEsc = gLayout.controller.OnEsc;
	}
}
