/*
 * Builds and reuses a pool of clickable dialogue-option buttons under this transform.
 * TGOMoptionInst places the panel by side, creates any missing buttons from a prefab loaded once
 * from Resources, and fills each with a label, an id and a rotation. A click hides every pooled
 * option and assigns that option's id to Wordid, whose setter raises TGOMevent. Awake must run
 * first, because it creates the list and caches the RectTransform.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UIView.Dances
{
	public class TalkGenOptMgr : MonoBehaviour
	{
		public delegate void TGOMdelegate();

		public event TGOMdelegate TGOMevent;

		private List<TalkGenOption> TGOMoption;

		private GameObject TGOMprefab;

		private Transform TGOMtrans;

		private RectTransform TGOMrect;

		private Vector3 TGOMrightV3 = new Vector3(-362f, 29f, 0f);

		private Vector3 TGOMleftV3 = new Vector3(362f, 29f, 0f);

		private Vector3 m_left_vector = Vector3.zero;

		private Vector3 m_right_vector = new Vector3(0f, 180f, 0f);

		private string wordid;

		public string Wordid
		{
			get { return wordid; }
			private set
			{
				wordid = value;
				if (null != TGOMevent)
				{
					TGOMevent();
				}
			}
		}

		void Awake()
		{
			TGOMtrans = transform;
			TGOMrect = GetComponent<RectTransform>();
			TGOMoption = new List<TalkGenOption>(); 
		}

		void OptionGen(TalkGenOption tgo)
		{
			for (int i = 0, j = TGOMoption.Count; i < j; i++)
			{
				TGOMoption[i].gameObject.SetActive(false);
			}

			// Options are hidden before the id is published, so TGOMevent handlers see the menu
			// already closed.
			Wordid = tgo.TGOId;
		}

		public void TGOMoptionInst(Option[] option,GenOption gEnum)
		{
			if (null == TGOMprefab)
			{
				TGOMprefab = Resources.Load ("Prefab/Talk/Option") as GameObject;
			}
			Vector3 vec3 = Vector3.one;
			// LeftGN moves the panel to x=362 and turns the options 180° about Y. RightGN moves it
			// to x=-362 with no turn. Any other value keeps the position and passes Vector3.one as
			// the angles.
			switch (gEnum)
			{
			case GenOption.LeftGN:
				TGOMrect.anchoredPosition = TGOMleftV3;
				vec3 = m_right_vector;
				break;
			case GenOption.RightGN:
				TGOMrect.anchoredPosition = TGOMrightV3;
				vec3 = m_left_vector;
				break;
			default:
				break;
			}
			int length = option.Length;

			int count = TGOMoption.Count;

			if (length > count)
			{
				for (int i = count; i < length; i++)
				{
					GameObject gobj = Instantiate(TGOMprefab) as GameObject;
					gobj.transform.SetParent(TGOMtrans);
					gobj.transform.localScale = Vector3.one;
					gobj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
					Button gobjBtn = gobj.GetComponent<Button>();
					TalkGenOption tgo = gobj.GetComponent<TalkGenOption>();
					tgo.TGOgenOption(option[i].Option_Jump_word, option[i].Option_Jump_id, vec3);
					gobjBtn.onClick.AddListener(() => OptionGen(tgo));
					TGOMoption.Add(tgo);
				}
			}

			Debug.Log("count :" + count + "length:" + length);
			
			// Refills only slots below both the earlier pool size and the option count; buttons
			// created above were filled when they were made.
			for (int i = 0; i < count; i++)
			{
				if (i < length)
				{
					TGOMoption[i].gameObject.SetActive(true);
					TGOMoption[i].TGOgenOption (option [i].Option_Jump_word, option [i].Option_Jump_id, vec3);
					
				}
			}
		}
	}
}
