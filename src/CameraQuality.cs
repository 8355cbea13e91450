/*
 * Empty component: it has no fields and does nothing at runtime.
 */
using UnityEngine;

[System.Serializable]
public class CameraQuality : MonoBehaviour {
}
