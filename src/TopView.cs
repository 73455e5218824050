/*
 * Shows a name and three nature icons. The third icon is hidden when no sprite is given, while the
 * first two are assigned even when null.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopView : MonoBehaviour {
	[SerializeField]
	public Text TVtex;
	[SerializeField]
	public Image natureFirst;
	[SerializeField]
	public Image snatureSencend;
    public Image snatureThree;
	[SerializeField]
	public GameObject starSParant;

	public void SetView(string _name,Sprite _spr1,Sprite _spr2,Sprite _spr3)
	{
		TVtex.text = _name;
		natureFirst.sprite = _spr1;
		snatureSencend.sprite = _spr2;
        if (_spr3 == null)
        {
            snatureThree.gameObject.SetActive(false);
        }
        else
        {
            snatureThree.sprite = _spr3;
            snatureThree.gameObject.SetActive(true);
        }
    }

}
