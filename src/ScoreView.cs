/*
 * Shows a score gain. CreatScore, reached by name through SendMessage, fades the first child Image
 * to full alpha and counts the first child Text up to the number. It then adds the number to
 * DanceLogic's DanceLoveNum and advances ClearingController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;

public class ScoreView : MonoBehaviour {
    Text score;
    Image heart;

	void Awake () {
        score = GetComponentInChildren<Text>();
        heart = GetComponentInChildren<Image>();
	}

    private void CreatScore(int number)
    {
        StartCoroutine(FadeIn(heart, 1));
        StartCoroutine(Refresh(number));
        if(number != 0)
            AudioController.Instance.Scoring.Play();
    }

    IEnumerator FadeIn(Image image, float alpha)
    {
        for (float i = image.color.a; i < alpha; i += Time.deltaTime * alpha * 10)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, i);
            yield return null;
        }
        image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
    }

    IEnumerator Refresh(int num)
    {
        // Counts at 10 per second, so +30 takes about 3 s; a 0 still shows +0 once and adds
        // nothing.
        for (float i = 0; i <= num; i += Time.deltaTime * 10)
        {
            score.text = "+" + (int)i;
            yield return null;
        }

        DanceLogic.Instance.DanceLoveNum += num;
        score.text = "+" + num;
        ClearingController.Instance.Next();
    }
}
