/*
 * Sets each renderer in rens to the Unlit/Texture shader when SwapShaders is called.
 */
using UnityEngine;

public class LowQMaterials : MonoBehaviour {

public Renderer[] rens;

public void SwapShaders()
	{
		var unlitShader = Shader.Find ("Unlit/Texture");
		foreach(Renderer ren in rens)
		{
			ren.material.shader = unlitShader;
		}
	}
}
