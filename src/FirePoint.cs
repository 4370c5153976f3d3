using UnityEngine;

/// <summary>
/// A fire on the map; its button hands Number to MapController.ActivateFirePoint.
/// </summary>
public class FirePoint : MonoBehaviour
{
	public int Number;
}
