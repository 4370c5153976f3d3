/*
 * Runs the fire truck's ladder rescue. LadderActivate works out how many ladder segments are
 * needed to reach a window and tweens them out with DOTween. DescentDown then moves the window's
 * character down and to the side, retracts the ladder through ResetLadder, and reports the rescue
 * to FireLocation. countSegmentActive is set by LadderActivate and read later by DescentDown and
 * ResetLadder, so one rescue must finish before the next one starts. Init zeroes the segments and
 * re-enables the Animator; Process turns the Animator off once animetionEnd is true and marks
 * FireLocation as started.
 */
using UnityEngine;
using DG.Tweening;

public class FireCar : MonoBehaviour
{
	/// <summary>
	/// This field is static, so every FireCar shares one Animator reference, and the last Awake to
	/// run sets it.
	/// </summary>
	static Animator _animator;

    /// <summary>
    /// Read by Process; nothing in this class sets it to true.
    /// </summary>
    public bool animetionEnd;

    public SpriteRenderer spriteLader;

    public Transform[] ladders;
    public Transform ladderPos_y;

    Tweener tween;

    /// <summary>
    /// The target height in world y that the LadderOpen stage callbacks compare against.
    /// </summary>
    float pos;

    public AudioSource ladder;

    /// <summary>
    /// Below 1 uses ladders[0], 1 uses ladders[1], and 2 or more uses ladders[1] and then
    /// ladders[2].
    /// </summary>
    int countSegmentActive = 1;

    public void Awake()
    {
        _animator = this.GetComponent<Animator>();
    }

	public Transform CarTransform
	{
		get {
			return gameObject.transform;
		}
	}

    void LadderOpen_1etap(float val)
    {
        // Updates stop once the segment's world y plus 1.8 is no longer below pos, so the segment
        // stays at the last tween value that passed the test.
        if (ladders[1].position.y + 1.8f < pos)
        {
            ladders[1].localPosition = Vector2.right * val;
        }
    }

    void LadderOpen_2etap(float val)
    {
        if (ladders[2].position.y + 1.8f < pos)
        {
            ladders[2].localPosition = Vector2.right * val;
        }
    }

    void LadderOpen_0etap(float val)
    {
        // The test is reversed here: ladders[0] moves while it is above pos, and its tween runs
        // toward -0.6, so it shortens for low windows.
        if (ladders[0].position.y +1.8f > pos)
        {
            ladders[0].localPosition = Vector2.right * val;
        }
    }    

	/// <summary>
	/// Number of segments is derived from the height between the ladder base and the window.
	/// Example: window at y 4.0, base at 0 gives posWin 3.6, height 3.2, floor(3.2/1.2) - 1 = 1
	/// segment.
	/// </summary>
	public void LadderActivate(Window window)
	{
        float posWin = window.gameObject.transform.position.y - 0.4f;

        float height = posWin - 0.4f - ladderPos_y.position.y;
        // More examples: a window at y 2.0 with the base at 0 gives height 1.2 and count 0, which
        // takes the ladders[0] path. A window at y 5.2 gives height 4.4 and count 2. Counts above
        // 2 still extend only two stages.
        countSegmentActive = Mathf.FloorToInt(height / 1.2f) - 1;

        if (countSegmentActive == 1)
        {            
            AudioController.PlayStream(ladder, ladder.clip, false);

            pos = posWin;

            DOTween.Kill(tween);

            tween = DOVirtual.Float(0, 1.2f, 1f, (val) => LadderOpen_1etap(val)).OnComplete(() =>
                {                                        
                    DescentDown(window);
                    AudioController.StopStream(ladder);
                });			
        }

        if (countSegmentActive >= 2)
        {
            pos = posWin;

            AudioController.PlayStream(ladder, ladder.clip, false);

            DOTween.Kill(tween);

            // The second stage starts only when the first one completes, so the segments extend
            // one after the other for 1 s each.
            tween = DOVirtual.Float(0, 1.2f, 1f, (val) => LadderOpen_1etap(val)).OnComplete(() =>
            {
                DOTween.Kill(tween);

                tween = DOVirtual.Float(0, 1.2f, 1f, (val) => LadderOpen_2etap(val)).OnComplete(() =>
                {
                    DescentDown(window);                    
                    AudioController.StopStream(ladder);
                });
            });			
        }

        if (countSegmentActive < 1)
        {
            pos = posWin;
            AudioController.PlayStream(ladder, ladder.clip, false);

            DOTween.Kill(tween);

            tween = DOVirtual.Float(0, -0.6f, 1f, (val) => LadderOpen_0etap(val)).OnComplete(() =>
            {                                        
                DescentDown(window);
                AudioController.StopStream(ladder);
            });			
        }
	}

    void DescentDown(Window window)
    {
        window.PersonageAnimation.state.SetAnimation(0, "Les", true);
        // Local z drops by 5 units every time this runs.
        window.PersonageAnimation.gameObject.transform.localPosition += Vector3.forward * -5.0f;

        // The descent lasts countSegmentActive + 2 seconds: 3 s for one segment and 2 s when the
        // count is 0.
        window.PersonageTransform.DOMoveY(ladderPos_y.position.y+0.2f, countSegmentActive + 2).OnComplete(() =>
        {
            window.PersonageAnimation.state.SetAnimation(0, "Happy", true);

			// The character lands 0.5 to 1.5 units left of the ladder base at a fixed y of -3.2.
			float posX = Random.Range(0.5f, 1.5f);

			window.PersonageTransform.DOMove(new Vector2(ladderPos_y.position.x - posX, -3.2f), 1.3f).SetEase(Ease.InOutExpo).OnComplete(() => 
			{
                // The car is freed and the ladder retracted before the rescue is counted.
                // AddAchievement may then start the end sequence.
                FireLocation.Instance.CarIsOccupied = false;
                ResetLadder();
                FireLocation.Instance.AddAchievement(true, false);
			});            
        });
    }

    void ResetLadder()
    {
        if (countSegmentActive < 1)
        {
            // Retracts the same segments that LadderActivate extended for the current count.
            ladders[0].DOLocalMoveX(0, 0.5f);
        }

        if (countSegmentActive == 1)
        {
            ladders[1].DOLocalMoveX(0, 0.5f);
        }

        if (countSegmentActive >= 2)
        {
            ladders[1].DOLocalMoveX(0, 0.5f);
            ladders[2].DOLocalMoveX(0, 0.5f);
        }
    }

	public void EndAnimationCar()
	{
        // Rotates the ladder base back to zero over 2 s, then drives the car to x -2.5 over 3 s.
        ladderPos_y.DORotate(Vector3.zero, 2).OnComplete(() =>
            {
                transform.DOMoveX(-2.5f, 3);
            });
	}

	public void Init()
	{
        ladders[0].localPosition = Vector2.zero;
        ladders[1].localPosition = Vector2.zero;
        ladders[2].localPosition = Vector2.zero;

		_animator.enabled = true;

        animetionEnd = false;
        pos = 0;

        countSegmentActive = 1;
	}

	public void Process()
	{
        // Called every frame from FireLocation.Process.
        if (animetionEnd)
        {
            _animator.enabled = false;
			FireLocation.Instance.Start = true;
        }
	}
}
