/*
 * Fades in one of three child images, Perfect, Miss or Undone, found by name in Awake.
 * ResultController reaches the private methods through SendMessage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultView : MonoBehaviour
{
    private Image perfect;
    private Image miss;
    private Image undone;

    private void Awake()
    {
        perfect = transform.Find("Perfect").GetComponent<Image>();
        miss = transform.Find("Miss").GetComponent<Image>();
        undone = transform.Find("Undone").GetComponent<Image>();
    }

    private void Perfect()
    {
        StartCoroutine(FadeIn(perfect));
    }

    private void Miss()
    {
        StartCoroutine(FadeIn(miss));
    }

    private void Undone()
    {
        StartCoroutine(FadeIn(undone));
    }

    private IEnumerator FadeIn(Image image)
    {
        // Alpha rises by 5 per second from its current value, so from 0 it takes about 0.2 s, then
        // is set exactly to 1.
        for (float i = image.color.a; i < 1; i += Time.deltaTime * 1 * 5)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, i);
            yield return null;
        }
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
    }
}
