/*
 * Fills a reward card from one comma-separated item record. A type field and a rarity field pick
 * the label text, a background sprite and a type sprite under the GenList folder. The card's
 * Button stays disabled for one second after LootsInf. When the object is destroyed, the optional
 * event name passed in is fired with true, so a caller can wait for the card to close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using Game.Tool;

namespace Game.Award
{
    public class LootsGen : MonoBehaviour
    {
        public Image su_rare,su_type;
        public Text su_Inf;
        private Text su_Num;//获得物品数量
        private string mEventName;
        private string my_Path= "UI/UIPartyMain/GenList/";
        void OnDestroy()
        {
            if (!string.IsNullOrEmpty(mEventName))
            {
                EventDispatch.Instance.TriggerEvent<bool>(mEventName, true);
            }
        }

        /// <summary>
        /// SU的介绍
        /// </summary>
        public void LootsInf(string genId, string eventName = null, int num = 1)
        {
            mEventName = eventName;
            string bagName = genId;
            gameObject.AddComponent<GraphicRaycaster>();
            GetComponent<Button>().interactable = false;
            //粗出结果
            string content = Game.ModleMate.GenStream.Instance.LineContent(ref bagName);
            //进行分割
            string[] dates = content.Split(',');

            StringBuilder sb = new StringBuilder();
            // Field 2 is the rarity and field 1 the type, so the record needs at least three
            // fields; a non-numeric rarity makes int.Parse throw.
            bagName = dates[2];
            int rareNum = int.Parse(bagName);
            sb.Append(FontTool.MateType(dates[1]));
            sb.Append(" ");
            sb.Append(FontTool.MateRare(rareNum));
            int thisRare = rareNum;//用来分配颜色的
            // The background index falls back to 1 above rarity 4, so rarity 99 uses the 1_di
            // background.
            if (rareNum > 4)
            {
                thisRare = 1;
            }
            string path_type = string.Empty;
            if (rareNum != 99)
            {
                path_type = my_Path + rareNum + "_" + dates[1];
            }
            else
            {
                path_type = my_Path + "5_renwu_1";
            }
            string icoStartPath = my_Path + thisRare+ "_di";
            su_rare.sprite = Resources.Load(icoStartPath, typeof(Sprite)) as Sprite;
            su_type.sprite = Resources.Load(path_type, typeof(Sprite)) as Sprite;
            su_Inf.text = sb.ToString();
            transform.GetChild(1).GetChild(3).GetComponent<Text>().text = string.Format(" x {0}",num);
            // Invoke finds the method by name, so OnClickWait must keep its name.
            Invoke("OnClickWait", 1f);
        }

        private void OnClickWait()
        {
            GetComponent<Button>().interactable = true;
        }
    }
}
