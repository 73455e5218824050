/*
 * Plays two scripted intro sequences on a UI overlay. PlayFirst and PlaySecend each set an audio
 * clip, store a completion callback, and start a coroutine that steps subtitles and backgrounds on
 * fixed waits. Subtitles go through three WorldfwarScale children, whose own fade timers run
 * alongside these waits. A background change crossfades by raising warBg1's alpha over warBg, then
 * copying the texture down and clearing warBg1. Each sequence calls the callback and destroys this
 * object at the end, so a window plays once.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

namespace Game.War
{
	public class UIWorldofwarWindows : MonoBehaviour
	{
		private RawImage warBg;
		private RawImage warBg1;
		/// <summary>
		/// Shared by every fade. Only its alpha changes inside the loops, and its white RGB leaves
		/// textures untinted. AnimFirst replaces it with black for the cover fade.
		/// </summary>
		private Color color = new Color(1f, 1f, 1f, 0f);
		private WorldfwarScale warWord1;
		private WorldfwarScale warWord2;
		private WorldfwarScale warWord3;
		public bool isShow;
		/// <summary>
		/// Only the callback from the most recent Play call is kept.
		/// </summary>
		private Action finish;

		private void Awake()
		{
			// Child layout: 0 is the base image, 5 the crossfade overlay, 2 to 4 the subtitle
			// slots, and 1 a cover image that the coroutines fetch themselves.
			warBg = transform.GetChild(0).GetComponent<RawImage>();
			warBg1 = transform.GetChild(5).GetComponent<RawImage>();
			warWord1 = transform.GetChild(2).GetComponent<WorldfwarScale>();
			warWord2 = transform.GetChild(3).GetComponent<WorldfwarScale>();
			warWord3 = transform.GetChild(4).GetComponent<WorldfwarScale>();
		}

		public void PlayFirst(Action _finish)
		{
			finish = _finish;
			AudioSource component = GetComponent<AudioSource>();
			component.clip = (Resources.Load("UI/Worldofwar/Frequency/P1") as AudioClip);
			component.Play();
			StartCoroutine(AnimFirst());
		}

		public void PlaySecend(Action _finish)
		{
			finish = _finish;
			AudioSource component = GetComponent<AudioSource>();
			component.clip = (Resources.Load("UI/Worldofwar/Frequency/P2") as AudioClip);
			component.Play();
			StartCoroutine(AnimSecend());
		}

		private IEnumerator AnimFirst()
		{
			// The stopwatch only feeds the elapsed-time log at the end.
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			warWord1.SetPositionStart(new Vector3(-200f, -450f, 0f), "UI/Worldofwar/Subtitle/1_zimu_1");
			// Each 2.7 s wait is longer than the 2.5 s subtitle cycle in WorldfwarScale, so a
			// subtitle has fully faded before the sequence moves on.
			yield return new WaitForSeconds(2.7f);
			warWord2.SetPositionStart(new Vector3(100f, -650f, 0f), "UI/Worldofwar/Subtitle/1_zimu_2");
			yield return new WaitForSeconds(2.7f);
			warWord3.SetPositionStart(new Vector3(0f, -850f, 0f), "UI/Worldofwar/Subtitle/1_zimu_3");
			yield return new WaitForSeconds(2.7f);
			// 101 steps of 0.01 alpha take the overlay from 0 to 1, with a 0.02 s wait after each
			// step, so the fade lasts at least about two seconds.
			for (int i = 0; i < 101; i++)
			{
				color.a = (float)i * 0.01f;
				warBg1.color = color;
				yield return new WaitForSeconds(0.02f);
			}
			// Copying the texture down and then zeroing the overlay alpha keeps the same picture
			// on screen, and frees the overlay for the next texture.
			warBg.texture = warBg1.texture;
			color.a = 0f;
			warBg1.color = color;
			warWord1.SetPositionStart(new Vector3(0f, -560f, 0f), "UI/Worldofwar/Subtitle/1_zimu_4");
			yield return new WaitForSeconds(2.7f);
			warWord2.SetPositionStart(new Vector3(100f, -750f, 0f), "UI/Worldofwar/Subtitle/1_zimu_5");
			yield return new WaitForSeconds(2.7f);
			warBg1.texture = Resources.Load<Texture>("UI/Worldofwar/1_piantou_3");
			for (int i = 0; i < 101; i++)
			{
				color.a = (float)i * 0.01f;
				warBg1.color = color;
				yield return new WaitForSeconds(0.02f);
			}
			warBg.texture = warBg1.texture;
			color.a = 0f;
			warBg1.color = color;
			warWord1.SetPositionStart(new Vector3(-23f, -600f, 0f), "UI/Worldofwar/Subtitle/1_zimu_6");
			warWord3.SetPositionStart(new Vector3(-23f, -796f, 0f), "UI/Worldofwar/Subtitle/1_zimu_7");
			yield return new WaitForSeconds(2.7f);
			// Restarting warWord1 at the same position swaps its sprite and resets its timer, so
			// the previous subtitle is replaced rather than queued.
			warWord1.SetPositionStart(new Vector3(-23f, -600f, 0f), "UI/Worldofwar/Subtitle/1_zimu_26");
			yield return new WaitForSeconds(2.7f);
			warWord2.SetPositionStart(new Vector3(0f, -765f, 0f), "UI/Worldofwar/Subtitle/1_zimu_8");
			yield return new WaitForSeconds(2.7f);
			warWord1.SetPositionStart(new Vector3(0f, -765f, 0f), "UI/Worldofwar/Subtitle/1_zimu_9");
			yield return new WaitForSeconds(1f);
			// The cover fades to black in 51 steps of 0.02 alpha. Subtitle slots 2 to 4 come later
			// among the siblings, so Unity UI draws them over the cover.
			transform.GetChild(1).gameObject.SetActive(true);
			RawImage warBg2 = transform.GetChild(1).GetComponent<RawImage>();
			color = new Color(0f, 0f, 0f, 0f);
			for (int i = 0; i < 51; i++)
			{
				color.a = (float)i * 0.02f;
				warBg2.color = color;
				yield return new WaitForSeconds(0.02f);
			}
			warWord2.SetPositionStart(new Vector3(-264f, -535f, 0f), "UI/Worldofwar/Subtitle/1_zimu_10");
			warWord3.SetPositionStart(new Vector3(9f, -700f, 0f), "UI/Worldofwar/Subtitle/1_zimu_11");
			yield return new WaitForSeconds(2.7f);
			stopwatch.Stop();
			UnityEngine.Debug.Log(stopwatch.Elapsed);
			if (finish != null)
			{
				finish();
			}
			// The callback runs before the object is destroyed, so the caller can set up the next
			// step while this window still exists.
			Destroy(gameObject);
			yield break;
		}

		private IEnumerator AnimSecend()
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			// This sequence starts with the cover fully black over the scene.
			RawImage warBg2 = transform.GetChild(1).GetComponent<RawImage>();
			warBg2.color = new Color(0f, 0f, 0f, 255f);
			// Calling SetHide(true) before SetPositionStart makes the subtitle stop after its
			// fade-in and stay visible. SetHide(false) later jumps each one to its fade-out, so
			// the three stacked lines at 502 to 504 fade away together.
			warWord1.SetHide(true);
			warWord1.SetPositionStart(new Vector3(0f, -370f, 0f), "UI/Worldofwar/Subtitle/1_zimu_12");
			yield return new WaitForSeconds(1f);
			warWord3.SetHide(true);
			warWord3.SetPositionStart(new Vector3(13f, -530f, 0f), "UI/Worldofwar/Subtitle/1_zimu_13");
			yield return new WaitForSeconds(1f);
			warWord2.SetHide(true);
			warWord2.SetPositionStart(new Vector3(0f, -699f, 0f), "UI/Worldofwar/Subtitle/1_zimu_14");
			yield return new WaitForSeconds(1.2f);
			warWord1.SetHide(false);
			warWord2.SetHide(false);
			warWord3.SetHide(false);
			yield return new WaitForSeconds(0.7f);
			warWord1.SetPositionStart(new Vector3(-105f, -608f, 0f), "UI/Worldofwar/Subtitle/1_zimu_15");
			// The cover is cleared and the base image itself fades in from transparent with the
			// new texture.
			warBg2.color = new Color(0f, 0f, 0f, 0f);
			warBg.texture = Resources.Load<Texture>("UI/Worldofwar/1_piantou_4");
			for (int i = 0; i < 101; i++)
			{
				color.a = (float)i * 0.01f;
				warBg.color = color;
				yield return new WaitForSeconds(0.02f);
			}
			warWord3.SetPositionStart(new Vector3(13f, -648f, 0f), "UI/Worldofwar/Subtitle/1_zimu_16");
			yield return new WaitForSeconds(2.7f);
			warWord2.SetPositionStart(new Vector3(0f, -620f, 0f), "UI/Worldofwar/Subtitle/1_zimu_17");
			yield return new WaitForSeconds(2.7f);
			warBg1.texture = Resources.Load<Texture>("UI/Worldofwar/1_piantou_5");
			for (int i = 0; i < 51; i++)
			{
				color.a = (float)i * 0.02f;
				warBg1.color = color;
				yield return new WaitForSeconds(0.02f);
			}
			warBg.texture = warBg1.texture;
			color.a = 0f;
			warBg1.color = color;
			// One 0.8 s wait object is reused for several pauses below.
			WaitForSeconds wait = new WaitForSeconds(0.8f);
			warWord1.SetHide(true);
			warWord1.SetPositionStart(new Vector3(0f, -519f, 0f), "UI/Worldofwar/Subtitle/1_zimu_18");
			yield return wait;
			warWord3.SetHide(true);
			warWord3.SetPositionStart(new Vector3(162f, -708f, 0f), "UI/Worldofwar/Subtitle/1_zimu_19");
			yield return new WaitForSeconds(1.8f);
			warWord1.SetHide(false);
			warWord3.SetHide(false);
			yield return new WaitForSeconds(0.7f);
			warWord1.SetHide(true);
			warWord1.SetPositionStart(new Vector3(0f, -447f, 0f), "UI/Worldofwar/Subtitle/1_zimu_20");
			yield return wait;
			warWord3.SetHide(true);
			warWord3.SetPositionStart(new Vector3(-117f, -624f, 0f), "UI/Worldofwar/Subtitle/1_zimu_21");
			yield return wait;
			warWord2.SetPositionStart(new Vector3(116f, -778f, 0f), "UI/Worldofwar/Subtitle/1_zimu_22");
			yield return new WaitForSeconds(1.8f);
			warWord1.SetHide(false);
			warWord3.SetHide(false);
			yield return new WaitForSeconds(1.2f);
			warBg1.texture = Resources.Load<Texture>("UI/Worldofwar/1_piantou_6");
			// A single wait object is reused for every step of this fade.
			WaitForSeconds s3 = new WaitForSeconds(0.02f);
			for (int i = 0; i < 101; i++)
			{
				color.a = (float)i * 0.02f;
				warBg1.color = color;
				yield return s3;
			}
			warBg.texture = warBg1.texture;
			color.a = 0f;
			warBg1.color = color;
			warWord1.SetPositionStart(new Vector3(-85f, -550f, 0f), "UI/Worldofwar/Subtitle/1_zimu_23");
			yield return new WaitForSeconds(3.2f);
			warWord3.SetPositionStart(new Vector3(0f, -642f, 0f), "UI/Worldofwar/Subtitle/1_zimu_24");
			yield return new WaitForSeconds(3.2f);
			// The cover child is reused as a picture. It gets a new texture, its native size and
			// an offset, then fades in through the white color.
			warBg2.texture = Resources.Load<Texture>("UI/Worldofwar/1_piantou_7");
			warBg2.SetNativeSize();
			warBg2.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(70f, -50f, 0f);
			warBg2.color = new Color(1f, 1f, 1f, 1f);
			for (int i = 0; i < 51; i++)
			{
				color.a = (float)i * 0.02f;
				warBg2.color = color;
				yield return new WaitForSeconds(0.02f);
			}
			warWord1.SetPositionStart(new Vector3(-54f, -520f, 0f), "UI/Worldofwar/Subtitle/1_zimu_25");
			yield return new WaitForSeconds(2.7f);
			if (finish != null)
			{
				finish();
			}
			// Unity defers Destroy until the end of the frame, so the stopwatch log below still
			// runs.
			Destroy(gameObject);
			stopwatch.Stop();
			UnityEngine.Debug.Log(stopwatch.Elapsed);
			yield break;
		}
	}
}
