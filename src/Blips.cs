/*
 * Hides the linked Pointers indicator while this renderer is on screen and turns it back on once
 * it leaves view.
 */
using UnityEngine;

[System.Serializable]
public class Blips : MonoBehaviour
{
    public Pointers pointer;

    public void OnBecameVisible()
    {
        pointer.pActive = false;
    }

    public void OnBecameInvisible()
    {
        pointer.TurnOn();
    }

    public void Main () {
	
    }
}
