/*
 * Shows an integer time as text and as a bar filled 4% per unit, so 25 fills it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkTimer : MonoBehaviour {

	[SerializeField] Image m_timer;
	[SerializeField] Text m_timer_num;

	public void Set_Timer(int time)
	{
		m_timer_num.text = time.ToString ();

		m_timer.fillAmount = time * 0.04f;
	}

}
