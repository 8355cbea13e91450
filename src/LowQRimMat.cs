using UnityEngine;

public class LowQRimMat : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	var shader1 = Shader.Find ("Unlit/Texture");
		// Runs once at start and switches this renderer to an unlit shader.
		renderer.material.shader = shader1;
		
	}
	

}
