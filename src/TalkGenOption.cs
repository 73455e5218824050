/*
 * Holds one dialogue option's id and label. TGOgenOption stores the id, sets the text and applies
 * the same Euler rotation to both the button and its text.
 */
using UnityEngine;
using UnityEngine.UI;
public class TalkGenOption : MonoBehaviour {
	public Text TGOgobj;

	private string TGOid;

	private Transform m_trans;

	private Transform m_trans_text;

	public string TGOId { get { return TGOid; } }

	void Awake()
	{
		m_trans = transform;
		m_trans_text = TGOgobj.transform;
	}

	public void TGOgenOption(string str1,string str2,Vector3 totation)
	{
		TGOid = str2;
		TGOgobj.text = str1;
		m_trans.localEulerAngles = totation;
		m_trans_text.localEulerAngles = totation;
	}

}
