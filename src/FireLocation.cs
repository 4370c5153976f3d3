/*
 * Runs one round of the fire scene. Init shuffles the window parameters, skin names and colours,
 * hands them out to the houses and their windows, resets the counters and audio, and starts the
 * timer after a 2 s delay. Tapping a window sends the car there and begins FireCar's ladder
 * rescue, guarded by the start and carIsOccupied flags. FireCar clears the occupied flag and
 * reports back through AddAchievement, which counts animals and fires and calls Finish once both
 * reach six. Process passes per-frame work to the car and the hose.
 */
using UnityEngine;
using DG.Tweening;

public class FireLocation : BaseController
{
	public static FireLocation Instance;
	
    public FireCar car;

    public House[] houses;

    public Hose hose;
    
	/// <summary>
	/// Holds one entry per window across all houses, in order. It must have at least as many
	/// entries as there are windows in total.
	/// </summary>
	public int[] windowParameters;
    /// <summary>
    /// Needs at least as many entries as there are houses.
    /// </summary>
    public Color32[] colors;
    /// <summary>
    /// Indexed modulo its length, so names repeat when there are more windows of type 2 than names.
    /// An empty array throws on division by zero in Init.
    /// </summary>
    public string[] nameSkinPersonage;

    /// <summary>
    /// True while a rescue is running. It blocks further window taps until FireCar clears it.
    /// </summary>
    bool carIsOccupied;

    public GameObject prefabFxExellent;

    public PauseModule tablePause;

    public GameObject btnPause;

    [Header("=== Audio ===")]
    public AudioSource music;
    public AudioSource fire;
    public AudioSource ladder;
    public AudioSource engine;
    public AudioClip alarm;
    public AudioClip din;

    int countAnimals = 0;
    int countFire = 0;

    /// <summary>
    /// Set to true from FireCar.Process, so window taps are ignored until the car's arrival
    /// animation ends.
    /// </summary>
    bool start = false;

    public bool end;

	public GameObject carMaket;

	public TableFinish tableFinish;

	public Timer timer;

	void Awake()
	{
		Instance = this;
	}

    public GameObject PrefabFX
    {
        get
        {
            return prefabFxExellent;
        }
    }

	public void Finish()
	{
		end = true;
        timer.StopTimer();
        hose.StopWater();
		tableFinish.Activate(countFire, countAnimals);
        AudioController.StopStream(engine);
        AudioController.StopStream(fire);
        AudioController.StopMusic(music);       
        btnPause.SetActive(false);
	}

    public void AddAchievement(bool animal = false, bool fire = false) 
    {
        AudioController.PlaySound(din, Vector3.zero);

        if (animal)
            countAnimals++;

        if (fire)
            countFire++;

        // Once six animals are counted, every later call repeats EndAnimationCar. The hose moves
        // to x 0 only if no fire has been counted yet.
        if (countAnimals >= 6)
        {
            car.EndAnimationCar();
            
            if (countFire == 0)
                hose.transform.DOMoveX(0, 1);

            // Either order reaches Finish: whichever count reaches six last, that call sees both
            // thresholds met.
            if (countFire >= 6)
            {
                Finish();
                hose.transform.DOMoveX(10, 1);
            }            
        }		
    }	

    public bool End
    {
        get
        {
            return end;
        }

        set
        {
            end = value;
        }
    }

    public bool Start
    {
        get
        {
            return start;
        }

        set
        {
            start = value;
        }
    }

    public bool CarIsOccupied
    {
        get
        {
            return carIsOccupied;
        }

        set
        {
            carIsOccupied = value;
        }
    }

	public void TapToWindow(Window window)
	{
		// The window must still hold a character, the car must be free and the round must have
		// started. Personage_t is cleared at once so that the same window cannot be chosen twice.
		if (window.Personage_t && !carIsOccupied && start)
		{
			carIsOccupied = true;
			window.Personage_t = false;

			// The 0.5 s car move and the ladder tweens run at the same time; the car stops 2.9
			// units right of the window.
			car.transform.DOMove(new Vector2(window.transform.position.x + 2.9f, car.transform.position.y), 0.5f);
			car.LadderActivate(window);
		}
	}

    /// <summary>
    /// Swaps each position with a random index from 0 to Length - 1 and shuffles in place. It
    /// returns the same array it was given.
    /// </summary>
    public int[] ShuffleInt(int[] deck)
    {
        for (int i = 0; i < deck.Length; i++)
        {
            int temp = deck[i];
            int randomIndex = Random.Range(0, deck.Length);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }

        return deck;
    }

    public string[] ShuffleString(string[] deck)
    {
        for (int i = 0; i < deck.Length; i++)
        {
            string temp = deck[i];
            int randomIndex = Random.Range(0, deck.Length);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }

        return deck;
    }

    public Color32[] ShuffleColor(Color32[] deck)
    {
        for (int i = 0; i < deck.Length; i++)
        {
            Color32 temp = deck[i];
            int randomIndex = Random.Range(0, deck.Length);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }

        return deck;
    }

	public override void Init()
	{
        AudioController.PlayMusic(music, music.clip, true);
        AudioController.PlayStream(fire, fire.clip, true);
        AudioController.PlayStream(engine, engine.clip, true);

        end = false;

        timer.Init();
        tableFinish.Init();
        car.gameObject.SetActive(true);
        carMaket.SetActive(false);

        tablePause.Init();

        countAnimals = 0;
        countFire = 0;

        start = false;

        btnPause.SetActive(true);

        windowParameters = ShuffleInt(windowParameters);        
        nameSkinPersonage = ShuffleString(nameSkinPersonage);
        colors = ShuffleColor(colors);

        carIsOccupied = false;

        hose.Init();

        // count walks windowParameters across all houses. countPer only advances after a window of
        // type 2. Example: parameters 1, 2, 2 give name indices 0, 0, 1.
        int count = 0;
        int countPer = 0;

        for (int i = 0; i < houses.Length; i++)
        {
            houses[i].Init(colors[i]);

            for (int j = 0; j < houses[i].windows.Length; j++)
            {
                houses[i].windows[j].Init(windowParameters[count], nameSkinPersonage[countPer % nameSkinPersonage.Length]);

                if (windowParameters[count] == 2)
                {
                    countPer += 1;
                }
                
                count++;
            }
        }

		// The timer start and the alarm sound wait 2 s after Init.
		DOVirtual.DelayedCall(2f, () =>
		{
			timer.StartTimer();
			AudioController.PlaySound(alarm, Vector3.zero);
		});

        btnPause.SetActive(true);
        // car.Init runs last; it re-enables the Animator and resets the ladder segments.
        car.Init();
	}

	public override void Release()
	{
        tablePause.Init();
        ManagerGoogle.Instance.ShowFullscreenBanner();
	}

	public override void Process()
	{   
        car.Process();
        hose.Process();
	}
	
    public override void OnEsc()
    {
        // Esc closes the pause table if it is open; otherwise it opens the table unless the round
        // has ended.
        if (tablePause.isActive)
        {
            tablePause.Off();
        }
        else 
        {
            if (!end)
                tablePause.On();
        }
    }
}
