/*
 * Slides a RectTransform between anchored position zero when shown and an offset of its own size
 * times slide_direction when hidden. OnEnable and ShowPannel set the target, and Update eases
 * toward it each frame.
 */
using UnityEngine;

public class SlidingPannel : MonoBehaviour {
	
	
	public bool shown_by_default = true;	
	public bool transition_to_default;
	
	bool pannel_shown;
	
	protected RectTransform pannel;
	public Vector2 slide_direction;
	
	void Awake () 
	{
		pannel = GetComponent<RectTransform>();
	}
	
	void OnEnable () 
	{
		pannel_shown = shown_by_default;
		target = GetTarget(pannel_shown);
		if (!transition_to_default)
			pannel.anchoredPosition = target;
	}
	
	Vector3 GetTarget(bool shown) {
		// For a 400x200 panel with slide_direction (-1, 0), the hidden target is (-400, 0).
		return shown ? Vector3.zero : (Vector3)new Vector2(pannel.sizeDelta.x * slide_direction.x, pannel.sizeDelta.y * slide_direction.y);
	}
	
	Vector2 target = Vector2.zero;
	public float slide_speed = 1.5f;
	float min_diff = 1f;
	
	public void ShowPannel() {
			// Toggles the state rather than only showing.
			pannel_shown = !pannel_shown;		
			target = GetTarget(pannel_shown);	
		if (pannel == null)
			Debug.LogWarning("No pannel attached");
	}	
	
	void Update () 
	{
		if (pannel != null && pannel.anchoredPosition != target) 
		{	
			// Lerp only approaches the target, so once the summed x and y gap is within min_diff
			// it snaps.
			if ((Mathf.Abs(target.x - pannel.anchoredPosition.x) + Mathf.Abs(target.y - pannel.anchoredPosition.y)) > min_diff)
				pannel.anchoredPosition = Vector2.Lerp(pannel.anchoredPosition, target, Time.deltaTime * slide_speed);				
			else 
				pannel.anchoredPosition = target;
		}
	}
	
}
