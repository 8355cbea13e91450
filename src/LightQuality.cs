/*
 * Removes this light in low quality mode and lowers its shadow strength when pShadowQ exceeds 1.
 */
using UnityEngine;
[System.Serializable]
public class LightQuality : MonoBehaviour {
	public void Awake () {
		if (GameManager.instance.lowQ) Destroy(gameObject);
		if (StatusManager.instance.pShadowQ > 1) light.shadowStrength = 0.625f;
	}
}
