/*
 * Shows one reward popup with an icon, a name, an "x N" count and a banner image chosen by the
 * event name passed to SetMateriaShow. Awake finds the child widgets by fixed hierarchy positions
 * and wires the main button to dismissal and the third child's button to the lottery jump.
 * SetMateriaShow must come after Awake, since it writes to the texts Awake found, and it locks the
 * main button for one second. Dismissing hides the popup and, only when an event name was given,
 * destroys it and raises that event with true.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;

namespace Game.Award
{
    public class MateriaReward : MonoBehaviour
    {
        Button materiaBtn;
        Image texMateria;
        Text texName;
        Text texNum;
        string mEventName;

        void Awake()
        {
            gameObject.AddComponent<GraphicRaycaster>();
            materiaBtn = GetComponent<Button>();
            materiaBtn.onClick.AddListener(OnClickDestroy);
            // Texts are taken in child order, the first as the name and the second as the count,
            // so reordering the prefab swaps them.
            Text[] texs = gameObject.GetComponentsInChildren<Text>();
            texName = texs[0];
            texNum = texs[1];
            // The icon sits at child 1, grandchild 2; child 1, grandchild 0 holds the banner set
            // in SetMateriaShow.
            texMateria = transform.GetChild(1).GetChild(2).GetComponent<Image>();

            //音效：当获得奖励出现的时候播放“得到奖励”的音效（Win） 
            PlaySounds.Instance.PlayBtnSounds(27);

            // Child 2 holds the jump button, which SetMateriaShow shows only for lottery rewards.
            GameObject mGameObject = transform.GetChild(2).GetComponent<Button>().gameObject;
            mGameObject.GetComponent<Button>().onClick.AddListener(OnClickJump);
        }

        void OnDestroy()
        {
            materiaBtn.onClick.RemoveListener(OnClickDestroy);
            // Child 2 is looked up again here, so the hierarchy must be unchanged when the popup
            // is destroyed.
            GameObject mGameObject = transform.GetChild(2).GetComponent<Button>().gameObject;
            mGameObject.GetComponent<Button>().onClick.RemoveListener(OnClickJump);
        }

        void OnClickJump()
        {
            // The popup is only hidden, not destroyed, and LotteryTenJump listeners receive false.
            gameObject.SetActive(false);
            Singleton<EventDispatch>.Instance.TriggerEvent("LotteryTenJump", false);
        }
        /// <summary>
        /// 点击删除对象
        /// </summary>
        void OnClickDestroy()
        {
            // Without an event name the popup is only hidden and stays in the scene; with one it
            // is destroyed and the named event is raised with true.
            materiaBtn.interactable = false;
            gameObject.SetActive(false);
            if (!string.IsNullOrEmpty(mEventName))
            {
                Destroy(gameObject);
                Singleton<EventDispatch>.Instance.TriggerEvent(mEventName, true);
            }
        }
        /// <summary>
        /// 用于设置延迟关闭
        /// </summary>
        void OnClickWait()
        {
            // Reached only through the Invoke by method name in SetMateriaShow, so renaming this
            // method stops the button from ever unlocking.
            materiaBtn.interactable = true;
        }

        public void SetMateriaShow(string path, string name, int num, string eventName = null , bool isLottery = false)
        {
            // Kept for OnClickDestroy; null or empty means nothing is raised on dismissal.
            mEventName = eventName;
            // For num 3 the count reads "x 3".
            texNum.text = "x " + num;
            texName.text = name;
            transform.GetChild(2).gameObject.SetActive(isLottery);
            Image zi = transform.GetChild(1).GetChild(0).GetComponent<Image>();
            // Each known event name picks the icon folder and the banner sprite; the comparisons
            // are exact, so any other name, including null, uses the Materia folder and leaves the
            // banner sprite as it was.
            if (eventName == "AwardDegianEnd")
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Materia/" + path);
                zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/1_zi_7");
            }
            //轮回抽奖
            else if (eventName == "AwardLotteryEnd")
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/" + path);
                zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/1_zi_6");
            }
            //获取金币
            else if (eventName == "AwardCoinEnd")
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/" + path);
                zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/2_huodejinbi_1");
            }
            //获取钻石
            else if (eventName == "AwardDiamondEnd")
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/" + path);
                zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/2_huodejinbi_2");
            }
            //获取体力
            else if (eventName == "AwardPowerEnd")
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/" + path);
                zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/2_huodejinbi_3");
            }
            //获取魅力
            else if (eventName == "AwardBattleEnd")
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/" + path);
                zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/2_huodejinbi_6");
            }
            //获取友情
            else if (eventName == "AwardLoveEnd")
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/" + path);
                zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/2_huodejinbi_4");
            }
            //获得金/银牌
            else if (eventName == "AwardIgoldEnd")
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/" + path);
                zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/2_huodejinbi_5");
            }
            else if (eventName == "AwardLotteryPointsEndlottery_points_heart" || eventName == "AwardLotteryPointsEndlottery_points_diamond" || eventName == "AwardLotteryPointsEndlottery_points_activity")
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/" + path);
                zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/2_huodejinbi_7");
            }
            //月卡
            else if (eventName == "AwardMonthCardEnd")
            {
                 texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/" + path);
                 // Only the month-card icon is forced to 200 by 200, and nothing here resets that
                 // size for later rewards shown on the same popup.
                 texMateria.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
                 zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/2_huodejinbi_9");
            }
            //首登豪礼
            else if (eventName == "AwardCompetitionEnd")
			{
				texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/" + path);
				zi.sprite = HttpInitCreat.LoadSprite("UI/Loots/2_huodejinbi_8");
			}
            else
            {
                texMateria.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Materia/" + path);
            }
            // The banner is sized to its sprite, and the main button stays locked for one second
            // until OnClickWait re-enables it, so an early tap cannot dismiss the popup.
            zi.SetNativeSize();
            materiaBtn.interactable = false;
            Invoke("OnClickWait", 1);
        }
    }
}
