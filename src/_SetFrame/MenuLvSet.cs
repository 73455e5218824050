/*
 * Sets up the outfit-set menu. The set button asks MenuManage for panel 302. In main-panel mode, a
 * save button and a remove button are also shown and wired. Outside match mode, Start requests
 * get_all_dress, and PlayerSet.GetAllDressSmg handles the reply. The save and remove views are
 * created from prefabs on the first click and reused after that.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Sockets;
using Game.Tool;
using Manage;

namespace _SetFrame
{
    public class MenuLvSet : UIBaseMono
    {
        public Button bSet;
        public List<IconModle> mListSet;
        UIBaseMono setNameView;
        UIBaseMono setRemoveView;

        GameObject macthCompetitionChange = null;

        void Awake()
        {
            // Replaced in Awake, so any list set in the Inspector is discarded.
            this.mListSet = new List<IconModle>();
            bSet.onClick.AddListener(OnClickSet);
            {
                Button btn = GetObject<Button>("Object_Enter_Button1", this.gameObject);
                // Resets the shared flag each time this menu wakes.
                PlayerSet.isSetShow = false;
                if (PartModleData.instance.plane == PanelEnum.MianEnum)
                {
                    // In main mode the set button moves to y 552, and the save button is shown at
                    // x 100.5, y 1685 with its label turned on.
                    bSet.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 552, 0);
                    btn.gameObject.SetActive(true);
                    Image btnSave = btn.GetComponent<Image>();
                    btnSave.sprite = HttpInitCreat.LoadSprite("UI/FreeCloth/1_baocuntaozhuang_1");
                    btnSave.SetNativeSize();
                    btn.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(100.5f, 1685, 0);
                    GetObject<Text>("Text", btnSave.gameObject).gameObject.SetActive(true);
                    btn.onClick.AddListener(OnClickSaveSet);
                    AddOnClick("Task_Info", OnClickCustomSetRemove);
                    GetObject<Button>("Task_Info", this.gameObject).GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21396");
                }
            }
        }

        private void Start()
        {
            // Match mode skips fetching the saved outfits.
            if (PartModleData.instance.plane != PanelEnum.MatchEnum)
            {
                SerializeMode t = new SerializeMode();
                t.Set();
                new HttpPublishClient(JsonUtility.ToJson(t), "get_all_dress", PlayerSet.GetAllDressSmg, 1);
            }
        }

        void OnClickSet()
        {
            MenuManage.Instance.Set_Index(302);
        }

        void OnClickSaveSet()
        {
            if (setNameView == null)
            {
                GameObject game = HttpInitCreat.InitHttpInitCreat("Prefab/Party/_SetNameView", this.transform, Vector3.zero);
                setNameView = game.GetComponent<_SetNameView>();
                // The prompt is written into the shared static content before the first Enter, and
                // later Enter calls reuse that content.
                _SetNameView.content.SmgUpdata = Singleton<Language>.Instance.Get("21397");
                setNameView.Enter(_SetNameView.content);
            }
            else
            {
                // Clicks are ignored while the view's IsSetSave is true.
                if (((_SetNameView)setNameView).IsSetSave) return;
                setNameView.Enter(_SetNameView.content);
            }
        }

        void OnClickCustomSetRemove()
        {
            if (setRemoveView == null)
            {
                GameObject game = HttpInitCreat.InitHttpInitCreat("Prefab/Party/_SetRemoveView", this.transform, Vector3.zero);
                // On this first click the remove view is only created; Enter is called only on
                // later clicks.
                setRemoveView = game.GetComponent<_SetRemoveView>();
            }
            else
            {
                // Clicks are ignored while the view's IsSetSave is true.
                if (((_SetRemoveView)setRemoveView).IsSetSave) return;
                setRemoveView.Enter(_SetRemoveView.content);
            }
        }
    }
}
