/*
 * Fades the attached GUITexture's alpha, one step per frame when run as coroutines: Awake hides
 * it, FadeInTexture raises alpha to 0.5 and FadeOutTexture lowers it to 0, both over fadeSpeed
 * seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class BrilaraSplash : MonoBehaviour {
	
	float timeLeft=0.5f;
	
	public void  Awake (){

		Color color = guiTexture.color;
		color.a = 0 ;
		guiTexture.color = color;
	}
	
	public IEnumerator FadeInTexture ( float fadeSpeed  ){
		
		timeLeft = fadeSpeed ;
		while (guiTexture.color.a < 0.5f ){

		timeLeft -=  Time.deltaTime;
		var alpha =  timeLeft / fadeSpeed;
		Color color = guiTexture.color;
		// Alpha falls from 1 toward 0, so a rises to 0.5; with fadeSpeed 2, after 1 second a is
		// 0.25.
		color.a =  0.5f - (alpha /2);
		guiTexture.color = color;
		yield return null;
		}

		timeLeft =  fadeSpeed;
	
	}
	public IEnumerator FadeOutTexture ( float fadeSpeed ){
		
		timeLeft =  fadeSpeed;
		while ( guiTexture.color.a > 0 ){
		
		timeLeft -=  Time.deltaTime;
		var alpha =  timeLeft / fadeSpeed;
		Color color = guiTexture.color;
		// This restarts at 0.5 whatever the current alpha.
		color.a =  0 + (alpha / 2);
		guiTexture.color = color;
		yield return null;
		}
		
		timeLeft =  fadeSpeed;
	}

}
