/*
 * On the frame Jump is pressed, starts RaceManager's DisplayText(4,0) coroutine on RaceManager
 * itself.
 */
using UnityEngine;

public class NoReset : MonoBehaviour {

public void Update () {
        if (Input.GetButtonDown("Jump"))
        {
            RaceManager.instance.StartCoroutine(RaceManager.instance.DisplayText(4,0));
        }
    }

}
