/*
 * Fades a subtitle image in over 0.5 s, holds it until 2 s and fades it out by 2.5 s, driven by a
 * timer in Update. SetPositionStart swaps the sprite and restarts the cycle. SetHide(true) freezes
 * the image after its fade-in until SetHide(false) jumps the timer to the fade-out.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldfwarScale : MonoBehaviour
{
	private Image warWord;
	private Color color = new Color(1f, 1f, 1f, 0f);
	private bool isShow;
	private bool isHide;
	private float currTimer;
	private float timer = 2.5f;

	private void Awake()
	{
		warWord = GetComponent<Image>();
	}

	public void SetHide(bool _isHide)
	{
		isHide = _isHide;
		if (!isHide)
		{
			currTimer = 2f;
			isShow = true;
		}
	}

	public void SetPositionStart(Vector3 pos, string path)
	{
		warWord.sprite = (Resources.Load<Sprite>(path) as Sprite);
		warWord.SetNativeSize();
		warWord.GetComponent<RectTransform>().anchoredPosition3D = pos;
		currTimer = 0f;
		isShow = true;
	}

	private void Update()
	{
		if (isShow)
		{
			currTimer += Time.deltaTime;
			if (currTimer < 0.5f)
			{
				color.a = currTimer / 0.5f;
				warWord.color = color;
				return;
			}
			if (currTimer < 2f)
			{
				if (isHide)
				{
					isHide = (isShow = false);
				}
				return;
			}
			if (currTimer < 2.5f)
			{
				// Worked example: at 2.25 s, alpha is 1 - 0.25 / 0.5 = 0.5.
				color.a = 1f - (currTimer - 2f) / 0.5f;
				warWord.color = color;
				return;
			}
			color.a = 0f;
			warWord.color = color;
			isShow = false;
		}
	}
}
