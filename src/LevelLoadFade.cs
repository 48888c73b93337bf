using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the full-screen Image on this object between color and clear, then destroys the object.
/// </summary>
public class LevelLoadFade : MonoBehaviour
{
    /// <summary>
    /// fadeIn goes from color to clear over seconds; otherwise from clear to color.
    /// </summary>
    public void FadeAndLoadLevel(Color color, float seconds, bool fadeIn)
    {
        StartCoroutine(Fade(color, seconds, fadeIn));
    }

    IEnumerator Fade(Color color, float seconds, bool fadeIn)
    {
        Image image = GetComponent<Image>();
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            image.color = color with { a = color.a * (fadeIn ? 1 - t / seconds : t / seconds) };
            yield return null;
        }
        Destroy(gameObject);
    }
}
