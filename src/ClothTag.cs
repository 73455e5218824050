/*
 * Shows an info panel for a long-pressed item. It looks the id up in clothes, then suits, then set
 * suits, and takes the first match. From that entry it fills the panel with name, brief, rarity,
 * three nature values and colour tags. The panel is created from a Resources prefab on first use
 * and reused after that. Awake stores this component in the static field so other code can reach
 * the last awakened instance, and the parameterless overload hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.ModleMate;

public class ClothTag : MonoBehaviour {

	public static ClothTag instant;
	private ClothModleMgr csv;
	[SerializeField] Transform parent;
	public GameObject infoGo;
	const string infoStr = "PartyClothInfomation";
	PanleInfoView infoView;
	void Awake()
	{
		instant = this;
		csv = ClothModleMgr.Instance;
	}

	//长按获得信息；
	public void IconOnPressClick(int id,float posY)
	{
		 
        string name, brief;
		int rarity;
		int []nature;
		List<string> tags;
        // Lookup order matters when an id exists in more than one table: clothes win over suits,
        // and suits win over set suits. An id found in none of them leaves the panel untouched.
        if (csv.DicClothes.ContainsKey(id))
        {
            ClothModle cloth = csv.DicClothes[id];
			name = cloth.CCDname;
			brief = cloth.CCDbrief;
			rarity = cloth.CCDrarity;
			// Clothes supply only the first two entries of SortNature's result; the third slot is
			// set to -1, while suits copy all three of their nature values.
			int[] tempNature = cloth.SortNature ();
			nature = new int[3];
			for (int i = 0; i < 2; i++) {
				nature [i] = tempNature [i];
			}
			nature [2] = -1;
			tags = cloth.CCDcolor;
        }
        else if (Singleton<SuitModleMgr>.Instance.DicSuit.ContainsKey(id))
        {
            Suit suit = Singleton<SuitModleMgr>.Instance.DicSuit[id];
			name = suit.name;
			brief = suit.flavor;
			rarity = suit.rarity;
			nature = new int[3];
			for (int i = 0; i < 3; i++) {
				nature [i] = suit.nature [i];
			}
			tags = suit.tag;
        }
        else if (Singleton<SuitModleMgr>.Instance.DicSetSuit.ContainsKey(id))
        {
			Suit suit = Singleton<SuitModleMgr>.Instance.DicSetSuit[id];
			name = suit.name;
			brief = suit.flavor;
			rarity = suit.rarity;
			nature = new int[3];
			for (int i = 0; i < 3; i++) {
				nature [i] = suit.nature [i];
			}
			tags = suit.tag;
        }
		else{
			return;
		}
		// The panel is built only once, parented under the serialized transform with unit scale,
		// and its PanleInfoView is cached for later presses.
		if(infoGo == null){
			Object obj = Resources.Load("Prefab/Party/" + infoStr) as GameObject;
			infoGo = Instantiate(obj) as GameObject;
			infoGo.transform.SetParent(parent);
            infoGo.transform.localScale = Vector3.one;
            infoGo.SetActive(true);

			infoView = infoGo.GetComponent<PanleInfoView>();
		}

		infoGo.SetActive(true);
		infoView.SetPanleInfo (name,
			brief , 
			rarity, 
			nature [0],
			nature [1],
			nature [2],
			null);
		infoView.SetPosition (posY);
		// Each tag index becomes a colour slot on the panel, so the number of slots filled equals
		// the tag count of the matched entry.
		for (int i = 0; i < tags.Count; i++)
			infoView.SetColorBottom(tags [i], i);
	
	}
	//immediately hide
	public void IconOnPressClick()
	{
		if (infoGo != null) {
			infoGo.SetActive (false);
		}
	}
}
