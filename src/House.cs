/*
 * Holds a house's windows and tints its sprite with the colour that FireLocation passes to Init.
 */
using UnityEngine;


public class House : MonoBehaviour
{
    public int CountWindows
    {
        get { return windows.Length; }
    }

    public Window[] windows;
    public SpriteRenderer spriteR;

    public Window[] Windows
    {
        get { return windows; }
    }

    public void Init(Color32 color)
    {
        spriteR.color = color;
    }
}
