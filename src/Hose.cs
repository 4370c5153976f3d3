/*
 * A draggable water hose. Touching it starts the spray, made of water particles and looping audio.
 * While it is held, Update moves hoseTransform to the touch position each frame. Releasing inside
 * the collider, moving off it, or a touch exit stops the spray. isDeActive blocks new touches
 * through ChackActive, and Init resets the state and places the hose at (8, -1, -5).
 */
using UnityEngine;
using DG.Tweening;

public class Hose : InputBase
{
    public Transform hoseTransform;
	public Transform pointWater;

	public ParticleSystem[] waterFX;
    /// <summary>
    /// Mirrors whether the hose is spraying and is read-only outside the class. dwn separately
    /// guards against restarting the spray.
    /// </summary>
    bool isActive;

    public bool isDeActive;

    bool dwn;

    Vector3 tmpVector;

    public AudioSource water;

    public void Init()
    {
        isActive = false;

        EnableWater(false);

        dwn = false;

        gameObject.transform.position = new Vector3(8, -1, -5f);
    }

    public Transform PointWater
    {
        get
        {
            return pointWater;
        }

        set
        {
            pointWater = value;
        }
    }

    public bool IsActive
    {
        get{
            return isActive;
        }
    }

	private void EnableWater(bool value)
	{
        for (int i = 0; i < waterFX.Length; i++)
        {
            // Switches only the emission of new particles; particles already emitted play out.
            waterFX[i].enableEmission = value;
        }
	}

	public void StopWater()
	{
        AudioController.StopStream(water);
        EnableWater(false); 
	}

	public void Process()
	{
      
	}
    

    void Update()
    {
        if (dwn)
        {
            tmpVector = InputManager.Instance.GetDeltaPosition();

            hoseTransform.position = InputManager.Instance.GetTouchPosition();                

            // A zero-duration tween that pins z at -5 every frame while the hose is held.
            transform.DOMoveZ(-5f, 0);
        }
    }

    public void ButtonUp()
    {
        dwn = false;

        EnableWater(false);
        isActive = false;

        AudioController.StopStream(water);
    }

    public void ButtonDown ()
    {
        isActive = true;

        // OnTouchMove calls ButtonDown repeatedly, so the dwn check starts the audio and particles
        // only once, while isActive is set on every call.
        if (!dwn)
        {
            dwn = true;

            AudioController.PlayStream(water, water.clip, true);
            EnableWater(true);
        }                
    }

    public override bool OnTouchDown(Vector2 point)
    {
        if (!ChackActive())
            return false;
        
        focus = true;
        InputManager.Instance.SetFocus(GetComponent<InputBase>());

        ButtonDown();

        return true;
    }

    public override bool OnTouchUp(Vector2 point)
    {
        // The result is thrown away here, so isDeActive only blocks OnTouchDown.
        ChackActive();
 
        if (focus)
        {
            focus = false;
            InputManager.Instance.RemoveFocus(GetComponent<InputBase>());

            // A release outside the collider skips ButtonUp here. The spray has then stopped only
            // if an earlier OnTouchMove saw the point outside the collider.
            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                ButtonUp();                
            }
        }

        return true;
    }

    public override bool OnTouchMove(Vector2 point)
    {
        ChackActive();
     
        if (focus)
        {
            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                ButtonDown();
            }
            else
            {
                ButtonUp();
            }
        }

        return true;
    }

    public override bool OnTouchExit(Vector2 point)
    {
        focus = false;

        ButtonUp();
        
        ChackActive();

        return true;
    }

    /// <summary>
    /// A deactivated hose takes no new touch; OnTouchDown passes it on.
    /// </summary>
    bool ChackActive()
    {
        if (isDeActive)
            return false;
     
        return true;
    }
}
