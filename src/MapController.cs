using UnityEngine;
using DG.Tweening;

/// <summary>
/// The map on this object: it slides down to y 0 to open and back above the screen to close.
/// </summary>
public class MapController : MonoBehaviour
{
	public static MapController Instance;

	/// <summary>
	/// The marker of each fire point, by its Number.
	/// </summary>
	public GameObject[] markers;
	public GameObject goButton;

	const float hiddenY = 9;

	private void Awake()
	{
		Instance = this;
	}

	public void OpenMap()
	{
		goButton.SetActive(false);
		transform.DOMoveY(0, 0.5f).SetEase(Ease.OutBack);
	}

	/// <summary>
	/// Only the chosen fire point keeps its marker; the go button shows.
	/// </summary>
	public void ActivateFirePoint(int number)
	{
		for(int i = 0; i < markers.Length; i++)
			markers[i].SetActive(i == number);

		goButton.SetActive(true);
	}

	public void CloseMap(bool instantly)
	{
		if(instantly)
			transform.position = new Vector3(transform.position.x, hiddenY, transform.position.z);
		else
			transform.DOMoveY(hiddenY, 0.5f);
	}
}
