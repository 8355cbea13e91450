using UnityEngine;

public class LowQRimMat : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	var unlitShader = Shader.Find ("Unlit/Texture");
		// Runs once at start and switches this renderer to an unlit shader.
		renderer.material.shader = unlitShader;
		
	}
	

}
