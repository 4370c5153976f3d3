/*
 * A sprite-based touch button that tracks a press and a release. The InputBase touch callbacks
 * swap the sprite between its up and down frames. When a touch is released inside the collider,
 * OnButtonPress plays the click sound and runs the single handler chosen by the type set in the
 * inspector. Radio buttons keep is_enabled matched to the AudioController sound or music setting
 * and draw from a second pair of sprites while that setting is off. Awake fetches the renderer
 * that every sprite swap writes to. Focus is registered with InputManager on touch down and
 * removed on touch up.
 */
using UnityEngine;

public class ButtonController : InputBase
{
	/// <summary>
	/// Each value selects one case of OnButtonPress. Unity stores the chosen value as its integer,
	/// so inserting a member before others would change the type of buttons already set up.
	/// </summary>
	public enum Button
	{
		Sounds,
		Music,
		Play,
		Settings,
		Pause,
		Resume,
		Menu,
		Restart,
		Purchase,
		ExitSubmit,
		ExitCancel,
		EscButton,
		carUp,
		carDown,
		nextLocation,
		mapClick,
		firePoint,
		goToFirePoint,
		backToGarage,
		window,
		menuTable,
		test,
		alarm,
		rate,
		OtherGame1,
		OtherGame2,
		OtherGame3,
		OtherGame4,
		OtherGame5,
		OtherGame6,
		pump
	}

	
	public Button						 type;
	/// <summary>
	/// Index 0 is up and 1 is down. Radio buttons also use 2 as up while off and 3 as down while
	/// off. An empty array leaves the renderer untouched.
	/// </summary>
	public Sprite[]						 sprites;
	/// <summary>
	/// When true, is_enabled picks between the on and off sprite pairs. Init only syncs it for the
	/// Music and Sounds types.
	/// </summary>
	public bool							 radio;
	public AudioClip					 click_sound;

	private SpriteRenderer				 button_renderer				= null;
	/// <summary>
	/// For radio buttons of type Music or Sounds, Init overwrites this value from AudioController
	/// before the first ButtonUp.
	/// </summary>
	public bool							 is_enabled						= true;

	/////////////////////////////////////////////////////////////////////////////////////////////////
	
	public ButtonController()
	{}
	
	////////////////////////////////////////////////////

	private void Awake()
	{
		// Fetched in Awake so that the renderer is set before Start and before any touch.
		// ButtonDown and ButtonUp only use it when sprites is not empty.
		button_renderer = gameObject.GetComponent<SpriteRenderer>();
	}
	
	private void Start ()
	{
		Init();
	}

	public void Init()
	{
		if(radio)
		{
			if(type == Button.Music)
				SwitchRadio(AudioController.IsMusicEnabled());
			else if(type == Button.Sounds)
				SwitchRadio(AudioController.IsSoundsEnabled());
		}

		// Draws the up sprite that matches the current is_enabled value.
		ButtonUp();
	}

	public void SetButtonState(bool enable)
	{
		is_enabled = enable;
		// Redraws at once, so the new on or off state shows without another touch.
		ButtonUp();
	}

	private void SwitchRadio(bool enable)
	{
		is_enabled = enable;
	}

	public void SoundsButton()
	{
		// Toggles the setting, then reads it back rather than reusing the negated value, so the
		// sprite follows whatever AudioController stored.
		AudioController.EnableSounds(!AudioController.IsSoundsEnabled());
		SetButtonState(AudioController.IsSoundsEnabled());
	}

	public void MusicButton()
	{
		AudioController.EnableMusic(!AudioController.IsMusicEnabled());
		SetButtonState(AudioController.IsMusicEnabled());
	}

	public void PlayButton()
	{
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Garage);
	}

	/// <summary>
	/// Slides the settings panel that holds this button in, or out again.
	/// </summary>
	public void SettingsButton()
	{
		GetComponentInParent<SlidingPannel>().ShowPannel();
	}

	public void MenuButton()
	{
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
	}

	public void PauseButton()
	{
		RoadLocation.Instance.Pause();
	}

	public void ResumeButton()
	{
		RoadLocation.Instance.Resume();
	}

	public void RestartButton()
	{
		// Time.timeScale is global and carries across scene loads, so it is reset to 1 before
		// reloading the road scene.
		Time.timeScale = 1.0f;
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Road);
	}

	public void PurchaseButton()
	{
		BillingManager.Instance.Purchase("admob");
	}

	public void BtnCarUp()
	{
		// Up passes -1 and down passes 1 to the same RoadLocation method.
		RoadLocation.Instance.ChekLineRoadCar(-1);
	}

	public void BtnCarDown()
	{
		RoadLocation.Instance.ChekLineRoadCar(1);
	}

	public void BtnNextLocation()
	{
		ManagerGoogle.Instance.ShowFullscreenBanner();
		RoadLocation.Instance.NextLocation();
	}

	public void BtnMapClick()
	{
		MapController.Instance.OpenMap();
	}

	public void BtnFirePoint()
	{
		// Needs a FirePoint component on this object; its Number tells the map which point to
		// activate.
		MapController.Instance.ActivateFirePoint(GetComponent<FirePoint>().Number);
	}

	public void BtnGoToFirePoint()
	{
		Garage.Instance.GoToNextLocation();
	}

	public void BtnBackToGarage()
	{
		MapController.Instance.CloseMap(false);
	}

	public void BtnWindow()
	{
		GetComponent<Window>().WindowTap();
	}

	public void BtnMenuTable()
	{
		Time.timeScale = 1.0f;
		// Same as the Menu button, but it restores Time.timeScale first.
		MenuButton();
	}

	public void testBtn()
	{
	}

	/// <summary>
	/// Requires an AlarmBtnController component on the same object.
	/// </summary>
	public void BtnAlarm()
	{
		GetComponent<AlarmBtnController>().AlarmTap();
	}

	/// <summary>
	/// The pump shown at a breakdown: a tap repairs the car.
	/// </summary>
	public void BtnPump()
	{
		// HidePump runs before PumpDeactive.
		RoadLocation.Instance.HidePump();
		RoadLocation.Instance.PumpDeactive();
	}

	public void BtnRate()
	{
		// Each rate and OtherGame button opens one fixed store page through Application.OpenURL.
		Application.OpenURL("market://details?id=com.JalneVan.HippoFirePatrol");
	}

	public void BtnOtherGame1()
	{
		Application.OpenURL("market://details?id=com.ValnoVik.HippoWashing");
	}

	public void BtnOtherGame2()
	{
		Application.OpenURL("market://details?id=com.ValnoVik.InteractiveSongGippo");
	}

	public void BtnOtherGame3()
	{
		Application.OpenURL("market://details?id=com.JalneVan.HippoBus");
	}

	public void BtnOtherGame4()
	{
		Application.OpenURL("market://details?id=com.ValnoVik.FiveLittleMonkeys");
	}

	public void BtnOtherGame5()
	{
		Application.OpenURL("market://details?id=com.ValnoVik.AngryFishes");
	}

	public void BtnOtherGame6()
	{
		Application.OpenURL("market://details?id=com.ValnoVik.teachwords");
	}

	public void OnButtonPress()
	{
		// The click sound plays before the dispatch for every type, including test, whose handler
		// does nothing.
		if(click_sound != null)
			AudioController.PlaySound(click_sound, Vector3.zero);

		switch(type)
		{
			case Button.Sounds: 	SoundsButton();					break;
			case Button.Music: 		MusicButton();					break;
			case Button.Play: 		PlayButton();					break;
			case Button.Settings: 	SettingsButton();				break;
			case Button.Menu: 		MenuButton();					break;
			case Button.Pause: 		PauseButton();					break;
			case Button.Resume: 	ResumeButton();					break;
			case Button.Restart: 	RestartButton();				break;
			case Button.Purchase: 	PurchaseButton();				break;
			case Button.ExitSubmit:	Application.Quit();			break;
			case Button.ExitCancel:	MenuController.Instance.ShowExitDialogue();			break;
			case Button.EscButton:
				// OnEsc is checked for null before the call, so on a layout with no Esc handler
				// this button does nothing.
				if(GameManager.Instance.gLayout.OnEsc != null)
				    GameManager.Instance.gLayout.OnEsc();
				break;
			case Button.carUp:
				BtnCarUp();
				break;
			case Button.carDown:
				BtnCarDown();
                break;
			case Button.nextLocation:
				BtnNextLocation();
                break;
			case Button.mapClick:
				BtnMapClick();
                break;
			case Button.firePoint:
				BtnFirePoint();
               break;
			case Button.goToFirePoint:
				BtnGoToFirePoint();
                break;
			case Button.backToGarage:
				BtnBackToGarage();
                break;
			case Button.window:
				BtnWindow();
                break;
			case Button.menuTable:
				BtnMenuTable();
                break;
			case Button.test:
				testBtn();
                break;
			case Button.alarm:
				BtnAlarm();
                break;
			case Button.rate:
				BtnRate();
                break;
			case Button.OtherGame1:
				BtnOtherGame1();
                break;
			case Button.OtherGame2:
				BtnOtherGame2();
                break;
			case Button.OtherGame3:
				BtnOtherGame3();
                break;
			case Button.OtherGame4:
				BtnOtherGame4();
                break;
			case Button.OtherGame5:
				BtnOtherGame5();
                break;
			case Button.OtherGame6:
				BtnOtherGame6();
                break;
			case Button.pump:
				BtnPump();
                break;
		}
	}

	public void ButtonDown()
	{
		// Example: a pressed radio button whose setting is off shows sprites[3], and on release
		// ButtonUp shows sprites[2].
		if(sprites.Length > 0)
		{
			if(radio)
				button_renderer.sprite = is_enabled?sprites[1]:sprites[3];
			else
				button_renderer.sprite = sprites[1];
		}
	}

	public void ButtonUp()
	{
		if(sprites.Length > 0)
		{
			if(radio)
				button_renderer.sprite = is_enabled?sprites[0]:sprites[2];
			else
				button_renderer.sprite = sprites[0];
		}
	}

	public override bool OnTouchDown(Vector2 point)
	{
		// Touch down always takes focus and shows the down sprite. It returns true whatever the
		// state.
		focus = true;
		InputManager.Instance.SetFocus(GetComponent<InputBase>());
		
		ButtonDown();
		
		return true;
	}

	public override bool OnTouchUp(Vector2 point)
	{
		// Only a button that took focus on touch down reacts here. The press fires only if the
		// release point lies inside the collider, so dragging off the button before release
		// cancels it.
		if(focus)
		{
			focus = false;
			InputManager.Instance.RemoveFocus(GetComponent<InputBase>());
			
			ButtonUp();
			
			if(gameObject.GetComponent<Collider2D>().OverlapPoint(point))
			{
				OnButtonPress();
			}
		}

		return true;
	}

	public override bool OnTouchMove(Vector2 point)
	{
		// While the button is held, the sprite follows whether the finger is over the collider,
		// which is the same test OnTouchUp uses to decide the press.
		if(focus)
		{
			if(gameObject.GetComponent<Collider2D>().OverlapPoint(point))
			{
				ButtonDown();
			} else
			{
				ButtonUp();
			}
		}

		return true;
	}

	public override bool OnTouchExit(Vector2 point)
	{
		// Clears focus and redraws the up sprite without calling RemoveFocus or firing a press.
		focus = false;
		ButtonUp();

		return true;
	}
}
