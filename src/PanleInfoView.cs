/*
 * Fills a clothing info panel: name, description, rarity stars, up to three attribute labels,
 * color tags and an optional source line. It also positions the panel vertically. Texts are found
 * once in Awake in hierarchy order, so indices 0, 1, 3, 4 and 5 must match the prefab. Star and
 * tag objects are loaded from Resources and cloned on demand into pooled lists. Later calls reuse
 * them by index. OnDisable hides the tags, while stars are hidden only by the next SetStarTop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanleInfoView : MonoBehaviour {

	[SerializeField]
	private GameObject starPos;
	Vector2 starV2;
	[SerializeField]
	private GameObject Nature;
	[SerializeField]
	private GameObject tag;
	Text[] infomation;
	private Transform trans;
	public Sprite[] star;
    public Text TextGetCloth;


	GameObject starGo;
	GameObject colorGo;

	List<GameObject> starNum;
	List<GameObject> colorNum; 

	private Vector3 colorV2 = new Vector3 (140, 0, 0);
	private Vector3 TagV2 = new Vector3(300, 0,0);
	
	void Awake()
	{
		infomation = GetComponentsInChildren<Text>();
		starNum = new List<GameObject>();
		colorNum = new List<GameObject> ();
		trans = transform;
		starV2 = starPos.GetComponent<RectTransform>().anchoredPosition;
	}

	void SetValuePlaneInfo(int value)
	{
		if (value <= 0)
			return;
	}
	void SetStarTop(int value)
	{
		// Star counts outside 1 to 6 change nothing, leaving the previous stars as they were.
		if (value <= 0 || value > 6)
			return;
		if (starGo == null)
		{
			starGo = Resources.Load ("Prefab/Party/Rarity") as GameObject;
		}
		Transform tran = starPos.transform.parent;
        if (starNum == null)
        {
            starNum = new List<GameObject>();
        }
        // Stars beyond the new count are hidden first: with 5 pooled and value 3, the stars at
        // index 3 and 4 are turned off.
        if (starNum.Count > value)
        {
            for (int i = value; i < starNum.Count; i++)
            {
                starNum[i].SetActive(false);
            }
        }
		for (int i = 1; i <= value; i++)
		{
			SetStarSprite (i, tran);
		}
	}

	private void SetStarSprite(int value1,Transform tran)
	{
		// A star is created only when the pool is shorter than its 1-based number, placed 40 units
		// apart from x = -120: star 1 at -120, star 3 at -40.
		if (starNum.Count < value1)
		{
			GameObject temp = instant (starGo, tran);
            temp.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)(-120) + ((float)(value1 - 1) * 40), 10, 0);
			starNum.Add (temp);
		}
		starNum [value1 - 1].SetActive (true);
	}
		

	void OnDisable()
	{
		// Deactivating itself here keeps the panel inactive even when only a parent was disabled.
		gameObject.SetActive (false);
		if (colorNum != null)
		{
			for (int i = 0; i < colorNum.Count; i++)
			{
				colorNum [i].SetActive (false);
			}
		}
	}


	public void SetTag(List<string> tag)
	{
		int num = tag.Count;
		for (int i = 0; i < num; i++)
		{		
			SetColorBottom (tag [i], i);
		}
	}
	public void SetColorBottom(string value, int val)
	{
		// An empty tag leaves its slot as it was, so a tag shown earlier at that index can remain
		// visible.
		if (value == string.Empty)
			return;
		if (colorGo == null)
		{
			colorGo = Resources.Load ("Prefab/Party/ClothTag") as GameObject;
		}
		GameObject go;
		
		if (colorNum.Count <= val)
		{
			// New tags are parented under the tag container; reused ones are reactivated before
			// their text is checked.
			go = instant (colorGo, tag.transform);	
			colorNum.Add (go);
		}
		else
		{
			go = colorNum [val];
            go.SetActive(true);
		}
        string s = Game.Tool.FontTool.TagTool(value);
        // Tags that FontTool.TagTool maps to an empty string are hidden.
        if(s == string.Empty)
        {
            go.SetActive(false);
            return;
        }
        go.GetComponentInChildren<Text>().text = s;
        // Tags step left 140 units each from x = 300: index 0 at 300, index 2 at 20.
        go.GetComponent<RectTransform>().anchoredPosition3D = TagV2 - (colorV2 * val);

    }

	public void SetPanleInfo(string name, string info, int star, int spr1, int spr2,int spr3,string getFS = null)
	{
		SetStarTop (star);
		infomation [3].text = Game.Tool.FontTool.NpcAttribute1Tool ((Game.Tool.NatureEnum)spr1);
        infomation[4].text = Game.Tool.FontTool.NpcAttribute1Tool((Game.Tool.NatureEnum)spr2);
        Debug.Log(spr3);
        // The third attribute is shown only for values 0 to 9; anything else hides the Nature
        // object.
        if (spr3 < 0 || spr3 > 9)
        {
            Nature.gameObject.SetActive(false);

        }else
        {   
            Nature.gameObject.SetActive(true);
            infomation[5].text = Game.Tool.FontTool.NpcAttribute1Tool((Game.Tool.NatureEnum)spr3);

        }
		infomation [0].text = name;
		infomation [1].text = info;
        // Nothing in this method hides the source line again, so a panel reused without getFS
        // keeps the previous text.
        if(!string.IsNullOrEmpty(getFS))
        {
            TextGetCloth.transform.parent.gameObject.SetActive(true);
            TextGetCloth.text = getFS;
        }
	}

	public void SetPosition(float posy)
	{
		// The world y is lowered by 0.6 and clamped by the raw input: posy 2 gives 1.4, posy 4 or
		// more gives 4, and posy -3.2 or less gives -4.
		float realPosy = posy - 0.6f;
        Debug.Log(posy);
		if (posy >= 4)
        {
            realPosy = 4.0f;
        }
		else if (posy <= -3.2f)
        {
            realPosy = -4;
        }
		trans.position = new Vector3 (trans.position.x, realPosy, 0);
		RectTransform rTrans = transform.GetComponent<RectTransform> ();
		float tPosy = rTrans.anchoredPosition3D.y;
        float tPosx = rTrans.anchoredPosition3D.x;
        // After the world y is set, the anchored x is forced to -165 and z to 0, keeping the new
        // y.
        rTrans.anchoredPosition3D = new Vector3(-165, tPosy, 0);
	}

	GameObject instant(GameObject _go, Transform tran)
	{
		GameObject go = Instantiate<GameObject> (_go);
		go.transform.SetParent (tran);
		go.transform.localScale = Vector3.one;
		return go;
	}
}
