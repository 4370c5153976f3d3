/*
 * Runs a side-scrolling road level. Each frame Process slides two road segments left and moves
 * whichever passes the left edge behind the other, refilling it with obstacles or pickups. Arrow
 * keys move the car between lane indices 0 to 3, and ReactionToObstacles applies each hit type's
 * effect on speed, animation, sound and water. A crash started in PumpActivate sets crash and
 * clears control, which block lane changes and speed tweens until PumpDeactive winds them back.
 * Init resets every flag and timer and turns on spawning only five seconds later.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class RoadLocation : BaseController
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one other scripts reach.
    /// </summary>
    public static RoadLocation Instance;


    

    [Header("=== Variables ===")]
    public float statRoadSpeed;  
    public float maxRoadSpeed;
    /// <summary>
    /// Current scroll speed in units per second, applied to both segments in Looper.
    /// </summary>
    public float speedRoad;
    /// <summary>
    /// Each spawn slot becomes a pickup when Random.Range(0, randomKoef) returns 1, so 4 gives a 1
    /// in 4 chance and 1 gives none.
    /// </summary>
    public int randomKoef;


    [Header("=== VariablesAndObjects_road ===")]
    public float[] linesRoadObstacles_y;    
    public RoadSegment[] roadSegments;
    public GameObject[] obstaclePrefabs;
    public GameObject[] facilitationObjectPrefabs;


    [Header("=== VariablesAndObjects_car ===")]
    public float[] linesRoadCar_y;
    public CarController car;
    public Transform carTransform;
    public CarAnimationsController _animator_car;
   
   


    [Header("=== Visual_FX ===")]
    public GameObject[] FX;

    [Header("=== Interface ===")]
    public GameObject interfaceBtn;
    public Camera _camera;
    public Transform tableTimeIsOver;
    public GameObject btnNextLocation;
    public PauseModule tablePause;
    public Transform timerObTr;
    public Transform IndObTr;
    public Timer timer;
    public IndecatorWater IndWater;
    public GameObject pump;

    

    Tween callBack;
    /// <summary>
    /// Killed before a new speed tween is stored here, so the old one stops writing speedRoad.
    /// </summary>
    Tweener tweenSpeed;
    bool startGameProcess;
    bool finish;
    bool pause;
    bool createObstacles;
    /// <summary>
    /// Index of the segment most recently moved to the back; Looper only recycles the other one, so
    /// the two alternate.
    /// </summary>
    int numSelectionSegment = 1;
    int numSelectLine = 1;
    public AudioSource music;    
    public AudioSource engine;    
    public AudioSource fanfar;    
    public AudioSource fanfar_not;    
    public AudioClip crash_SFX;
    public AudioClip crash2_SFX;
    
    /// <summary>
    /// True from a pump crash until the camera has zoomed back out in PumpDeactive; blocks lane
    /// changes, speed tweens and the pause key.
    /// </summary>
    bool crash;

    bool control = true;
    /// <summary>
    /// Crash cooldown: cleared by a crash and set again 10 seconds after PumpDeactive.
    /// </summary>
    bool nextCrash;

    public AlarmBtnController alarm;
    [Header("=== Audio ===")]
    public AudioClip[] clips;

    private int probabilityBucket = 10;
    /// <summary>
    /// A crash needs Random.Range(0, randomK) above 3: at 5 only 4 qualifies (1 in 5); each crash
    /// adds 3, so at 8 values 4 to 7 give 1 in 2.
    /// </summary>
    private int randomK = 5;
    private void Awake()
    {
        Instance = this;
    }
  

    public int _randKoef
    {
        set {
            randomKoef = value;
        }
        get {
            return randomKoef;
        }
    }


    public bool _Pause
    {
        set {
            pause = value;
        }
        get {
            return pause;
        }
    }

    public void Pause()
    {
        pause = true;
        tablePause.On();
    }

    public void Resume()
    {
        pause = false;
        tablePause.Off();
    }

    /// <summary>
    /// Positive numLine raises the lane index, anything else lowers it, clamped to 0..3; car.Line
    /// is told the lane even when it is already at an edge.
    /// </summary>
    public void ChekLineRoadCar(int numLine)
    {
        if (!crash && control)
        {
            if (numLine > 0)
            {
                if (numSelectLine < 3)
                {
                    numSelectLine++;
                    carTransform.DOMoveY(linesRoadCar_y[numSelectLine], 0.2f).SetEase(Ease.OutBack);
                }
            }
            else
            {
                if (numSelectLine > 0)
                {
                    numSelectLine--;
                    carTransform.DOMoveY(linesRoadCar_y[numSelectLine], 0.2f).SetEase(Ease.OutBack);
                }
            }
            car.Line(numSelectLine);
        }
    }

    void GeneratorRoads(int numSigment)
    {
        if (createObstacles)
        {
            int yCord;
            GameObject newObj;
            // Four slots at local x -6, -3, 0 and 3; each picks its lane independently, so lanes
            // can repeat.
            for (int i = -2; i < 2; i++)
            {
                yCord = Random.Range(0, linesRoadObstacles_y.Length);
                if (Random.Range(0, randomKoef) == 1)
                {
                    newObj = Instantiate(facilitationObjectPrefabs[Random.Range(0, facilitationObjectPrefabs.Length)], Vector2.zero, Quaternion.identity);
                    roadSegments[numSigment].AddObstacles(newObj, new Vector2(i * 3, linesRoadObstacles_y[yCord]), yCord);
                }
                else
                {
                    newObj = Instantiate(obstaclePrefabs[Random.Range(0, obstaclePrefabs.Length)], Vector2.zero, Quaternion.identity);
                    roadSegments[numSigment].AddObstacles(newObj, new Vector2(i * 3, linesRoadObstacles_y[yCord]), yCord);
                }
            }
        }
    }

    void Looper()
    {
        // Both segments move the same distance each frame, so the gap between them stays fixed.
        roadSegments[0].transform.position = roadSegments[0].transform.position + Vector3.right * Time.deltaTime * -1 * speedRoad;
        roadSegments[1].transform.position = roadSegments[1].transform.position + Vector3.right * Time.deltaTime * -1 * speedRoad;

        if (roadSegments[0].transform.position.x <= -14.2f && numSelectionSegment == 1)
        {
            // Old obstacles are destroyed before the segment is placed behind the other and
            // refilled.
            roadSegments[0].Release();
            // Uses segment 0's sprite width in both branches, so both segments are expected to
            // share one width.
            roadSegments[0].gameObject.transform.position = new Vector2(roadSegments[1].transform.position.x + roadSegments[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x, roadSegments[0].transform.position.y);
            numSelectionSegment = 0;
            GeneratorRoads(0);
        }
        if (roadSegments[1].transform.position.x <= -14.2f && numSelectionSegment == 0)
        {
            roadSegments[1].Release();
            roadSegments[1].gameObject.transform.position = new Vector2(roadSegments[0].transform.position.x + roadSegments[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x, roadSegments[0].transform.position.y);
            numSelectionSegment = 1;
            GeneratorRoads(1);
        }
    }

    /// <summary>
    /// Setter for speed tweens; values are dropped while crashed so a running tween cannot restart
    /// the car.
    /// </summary>
    void UpdateSpeed(float val)
    {
        if (!crash)
        {
            speedRoad = val;
        }
    }
    /// <summary>
    /// Unfiltered setter, used for the crash slowdown because crash is already true then.
    /// </summary>
    void UpdateSpeed_CR(float val)
    {
        speedRoad = val;
    }

    /// <summary>
    /// Returns to animation 0 after timeDelay unless a crash happened meanwhile.
    /// </summary>
    void PlayAnimation(int numberAnimation, float timeDelay = 0.5f)
    {       
        _animator_car.PlayAnimation(numberAnimation);
        callBack = DOVirtual.DelayedCall(timeDelay, () =>
        {
            if (!crash)
            {
                _animator_car.PlayAnimation(0);
            }
        });
    }

     public void ReactionToObstacles(int numType,GameObject ObstacleObject)
    {
        switch (numType)
        {
            case 0:
                GameObject newObjFx = Instantiate(FX[0], ObstacleObject.transform.position, Quaternion.identity);
                // Parented to the segment so the effect scrolls away with the road.
                newObjFx.transform.parent = roadSegments[numSelectionSegment].transform;
                if (!crash)
                {
                    // Drops to 1.5 and tweens back to statRoadSpeed over 5 seconds.
                    speedRoad = 1.5f;
                    PlayAnimation(1);
                    tweenSpeed.Kill(false);
                    tweenSpeed = DOVirtual.Float(speedRoad, statRoadSpeed,5, UpdateSpeed);                   
                }
                AudioController.PlaySound(clips[0]);             
                Destroy(ObstacleObject);
                break;
            case 1:
                if (!crash)
                {

                    PumpActivate();
                    PlayAnimation(2);
                    AudioController.PlaySound(clips[1]);
                }
                break;
            case 2:
                GameObject newObjFx_2 = Instantiate(FX[1], ObstacleObject.transform.position, Quaternion.identity);
                newObjFx_2.transform.parent = roadSegments[numSelectionSegment].transform;
                if (!crash)
                {
                    PlayAnimation(7);
                }
                AudioController.PlaySound(clips[3]);
                break;
            case 3:
                if (!crash)
                {
                    // Raised above the lane values (3 and up) that RoadSegment assigns.
                    ObstacleObject.GetComponent<Obstacle>().numSort = 25;
                    // Flies to the water indicator in 0.5 seconds, then is destroyed and adds one
                    // unit of water.
                    ObstacleObject.transform.DOMove(IndObTr.position, 0.5f).OnComplete(() => { Destroy(ObstacleObject); Instantiate(FX[2], ObstacleObject.transform.position, Quaternion.identity); IndWater.AddWater(1); AudioController.PlaySound(clips[2]); });
                    
                }
                break;
            case 4:
                PlayAnimation(3);     
                AudioController.PlaySound(clips[4]);
                if (!crash)
                {            
                    tweenSpeed.Kill(false);
                    // Climbs to maxRoadSpeed in 0.5 seconds, then falls back over 10; the inner
                    // tween is stored too so a later hit can kill it.
                    tweenSpeed = DOVirtual.Float(speedRoad, maxRoadSpeed, 0.5f, UpdateSpeed).OnComplete(() => {
                        if (!crash) {
                            tweenSpeed = DOVirtual.Float(speedRoad, statRoadSpeed, 10, UpdateSpeed).SetDelay(0.1f);
                        }                        
                });                   
                }
                break;
        }
    }
    void StartProcess()
    {
        // Both panels start 3.5 units left and bounce into place after a 2 second delay.
        timerObTr.localPosition += Vector3.right * -3.5f;
        IndObTr.localPosition += Vector3.right * -3.5f;
        timerObTr.DOLocalMoveX(0.33f, 0.5f).SetEase(Ease.InOutBounce).SetDelay(2);
        IndObTr.DOLocalMoveX(0f, 0.5f).SetEase(Ease.InOutBounce).SetDelay(2);
        
    }
    public void NextLocation()
    {        
        ManagerGoogle.Instance.ShowFullscreenBanner();
        // The scene change waits for the car to drive off to x 10 over 2 seconds.
        carTransform.DOMoveX(10,2).OnComplete(() => { GameManager.Instance.LayoutTransition(GameManager.Scenes.Fire);});
        btnNextLocation.SetActive(false);
    }
    public void End()
    {       
        timer.StopTimer();
        AudioController.PlaySound(fanfar.clip);
        interfaceBtn.SetActive(false);
        // Stops OnEsc from opening the pause panel; the road keeps scrolling but no new obstacles
        // spawn.
        finish = true;
        createObstacles = false;      
        btnNextLocation.SetActive(true);
    }
    public void GameOver()
    {
        createObstacles = false;
        AudioController.Pause(true);       
        interfaceBtn.SetActive(false);
        finish = true;        
        AudioController.PlaySound(fanfar_not.clip);
        // Time freezes only once the panel has slid into view.
        tableTimeIsOver.DOMoveY(0, 0.2f).OnComplete(() => { Time.timeScale = 0; });
    }

    public void PumpActivate()
    {
        // Needs the random roll, the cooldown, and water below 0.75.
        if (Random.Range(0, randomK) > 3 && nextCrash && IndWater.waterCount < 0.75f)
        {  
            nextCrash = false;
            _animator_car.PlayAnimationCrash(1);
            crash = true;
            control = false;          
            tweenSpeed.Kill(false);
            AudioController.PlaySound(crash_SFX);
            
            AudioController.PlaySound(crash2_SFX);
            carTransform.DOLocalMoveY(0.82f, 0.8f).SetDelay(0.2f).OnComplete(() => {

            });
            randomK += 3;
            
            // After a 1 second delay the camera zooms in over 1 second, then speed eases to 0 over
            // another second before the pump appears.
            _camera.DOOrthoSize(1.3f, 1).SetDelay(1).OnComplete(() => {
             DOVirtual.Float(speedRoad, 0, 1,UpdateSpeed_CR).SetEase(Ease.OutExpo).OnComplete(() => {
                    speedRoad = 0;
                    pump.SetActive(true);
                    });
            });           
                     
        }
    }

    public void PumpDeactive()
    {
        _animator_car.PlayAnimation(0);
        AudioController.PlaySound(fanfar.clip);
        numSelectLine = 0;
        // crash clears only after this 1 second zoom.
        _camera.DOOrthoSize(4, 1).OnComplete(() => { crash = false;});
        numSelectLine = 0;
        // UpdateSpeed ignores the values while crash is still set, so speed stays 0 for the first
        // second and then follows the rest of this 2 second tween.
        DOVirtual.Float(speedRoad, statRoadSpeed, 2, UpdateSpeed).OnComplete(() => {  });
        // Lane control returns after about 2.7 seconds, once the car is back at local y 0.
        carTransform.DOLocalMoveY(0, 0.7f).SetDelay(2).OnComplete(() => { control = true; });
        callBack = DOVirtual.DelayedCall(10, () =>
        {
            nextCrash = true;

        });
    }
    public void HidePump()
    {
        pump.SetActive(false); 
    }
   

    public void PlayAnimationCrash(int animID)
    {     
        _animator_car.PlayAnimationCrash(animID);              
    }

    public override void Init()
    {
        AdmobManager.Instance.RepositionBanner(GoogleMobileAds.Api.AdPosition.TopRight);
        ManagerGoogle.Instance.ShowSmallBanner();
        alarm.Init();
        randomK = 5;
        control = true;
        nextCrash = true;
        pump.SetActive(false);
        _camera.orthographicSize = 4;
        crash = false;
        AudioController.PlayMusic(music, music.clip, true);
        AudioController.PlayStream(engine, engine.clip, true);
        interfaceBtn.SetActive(true);
        // Kills tweens and delayed calls left from the previous run; it comes before the tweens
        // started below so those survive.
        DOTween.KillAll();
        speedRoad = statRoadSpeed;
        IndWater.Init();
        pause = false;
        finish = false;
        timer.Init();
        timer.StartTimer();
        btnNextLocation.SetActive(false);
        roadSegments[0].Init();
        roadSegments[1].Init();        
        _animator_car.Init();
        
        PlayAnimation(0,2);
        tablePause.Init();
        tableTimeIsOver.DOMoveY(7, 0);
        numSelectLine = 1;        
        createObstacles = false;
        ManagerGoogle.Instance.ShowFullscreenBanner();
        // Obstacles start spawning five seconds after the level starts.
        DOVirtual.DelayedCall(5,()=> { createObstacles = true;});
        carTransform.DOMoveY(-0.8f, 0);
        probabilityBucket = 10;      
        StartProcess();
    }

    /// <summary>
    /// Destroys both segments' obstacles and returns camera, panels and car to their start
    /// positions.
    /// </summary>
    public override void Release()
    {
        _camera.orthographicSize = 4;
        roadSegments[0].Release();
        roadSegments[1].Release();     
        tablePause.Init();
        tableTimeIsOver.DOMoveY(7, 0);
        carTransform.DOMoveX(-1.67f, 0);   
    }

    public override void Process()
    {
        // While paused neither the road nor lane input is processed.
        if (!pause)
        {            
            car.Process();
            Looper();

            // Down arrow passes 1, raising the lane index; up arrow lowers it.
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                ChekLineRoadCar(1);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                ChekLineRoadCar(-1);                
            }
        }
    }

    /// <summary>
    /// Ignored during a crash; otherwise resumes if paused, or opens the pause panel unless the
    /// level has finished.
    /// </summary>
    public override void OnEsc()
    {
        if (!crash)
        {
            if (tablePause.isActive)
            {
                Resume();
            }
            else
            {
                if (!finish)
                {
                    tablePause.On();
                }
            }
        }
    }
}
