/*
 * Spins its object about its local Y axis at rotateSpeed degrees per second, 20 by default.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour
{

    public int rotateSpeed;

    public Rotate()
    {
        rotateSpeed = 20;
    }

    public virtual void Update()
    {
        this.transform.Rotate(0, Time.deltaTime * rotateSpeed, 0);
    }

}
