/*
 * Coroutine that fades the GUITexture on the same object out over fadeSpeed seconds, starting from
 * half opacity, then pins its alpha at exactly zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class JALRINIXSplash : MonoBehaviour
{

    private float timeLeft;

    public JALRINIXSplash()
    {
        timeLeft = 0.5f;
    }

    public virtual IEnumerator FadeOutTexture(float fadeSpeed)
    {
        timeLeft = fadeSpeed;
        while (guiTexture.color.a > 0)
        {
            timeLeft -= Time.deltaTime;
            float alpha = timeLeft / fadeSpeed;
            Color color = guiTexture.color;
            // Alpha is half the remaining fraction: with fadeSpeed 2, after one second it is 0.25.
            color.a = 0 + (alpha / 2);
            guiTexture.color = color;
            yield return null;
        }
        timeLeft = fadeSpeed;
        Color endColor = guiTexture.color;
        endColor.a = 0;
        guiTexture.color = endColor;
    }

}
