/*
 * Fills a level-up panel's child Text components with a localized level message, the old and new
 * power cap, and two percentages taken from the level; Awake adds a GraphicRaycaster so the
 * panel's buttons receive clicks.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game.ModleMate
{
	public class LevelUp : MonoBehaviour
	{
		Text[] updata_data;

		public Button exit_level;

		void Awake ()
		{
			updata_data = this.gameObject.GetComponentsInChildren<Text> ();
			this.gameObject.AddComponent<GraphicRaycaster>();
		}

		public void Set_Level_Power (int value, int power)
		{
			updata_data[0].text = Language.Instance.Get("21334") + value + Language.Instance.Get("21335"); 
			updata_data [1].text = power.ToString ();
			updata_data [2].text = (power + 1).ToString ();
			// For level 5 the slots read "4%" and "5%": the percentage equals the level, and the
			// previous value is one lower.
			updata_data [3].text = (value - 1)+"%";
			updata_data [4].text = value+"%";
		}

	}
}
