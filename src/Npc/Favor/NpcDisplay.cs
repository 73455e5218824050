/*
 * Fills an NPC detail panel from an NpcModle and handles its buttons. Set_Npc_Infomation writes
 * the texts, loads the stand images from asset bundles, lights up to ten favor markers, picks
 * three sprites from the NPC's string values, and rebinds the reward button according to
 * mTypeFavor. Awake must run first, because it caches the child Buttons and Texts that every later
 * step reads by index. Rewards and exits go through NpcCount when its instance exists; otherwise
 * the panel creates and reuses its own NpcCheck panel and returns through the stored BackGame
 * object.
 */
using System;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 系统主界面 转 人境 NPC界面
/// </summary>
namespace Npc.Favor
{
    public class NpcDisplay : MonoBehaviour
    {

        [SerializeField] private Image m_Pic;   //人物图片
        [SerializeField] private GameObject[] game_frame;//文本框



        private Text[] m_Text;//人物的相关文本
        private Button[] m_Button;//交互按键

        public GameObject[] m_Favor;//人物的好感度
        public GameObject m_Background;
        public GameObject m_Infomation;


        /// <summary>
        /// Holds the story text from the last Set_Npc_Infomation call so that Set_Frame(false) can
        /// refill and size the small frame from it.
        /// </summary>
        private string m_Path;

        private bool is_Big = true;//文本框大小
        private bool is_Close = true;//判断开启与关闭

        private Vector3 v3_Orgion = new Vector3(0.8f, 0.8f, 0.8f);
        /// <summary>
        /// Created on the first reward click when NpcCount is absent, then kept and reused, so only
        /// one check panel is instantiated per display.
        /// </summary>
        private NpcCheck m_Check;

        private GameObject BackGame;
        private int scenceIndx = 0;  //判断从哪里返回 0代表场景返回 1代表交易返回
        [SerializeField] private Image[] Zhenying;
        private NPCIntelligence npcIntel;
        private NpcOpinion npcOpi;
        /// <summary>
        /// Buttons and Texts are taken in hierarchy order, so each index below (button 0 to 3, text
        /// 1 to 9) depends on the child layout; reordering children in the prefab changes which
        /// control gets which handler or text.
        /// </summary>
        private void Awake()
        {
            m_Button = this.GetComponentsInChildren<Button>();
            m_Text = this.GetComponentsInChildren<Text>();

            m_Button[0].onClick.AddListener(OnPicOrgion);
            m_Button[1].onClick.AddListener(OnNpcExit);
            m_Button[2].onClick.AddListener(OnPic);
            npcIntel = this.GetComponentInChildren<NPCIntelligence>();
            npcOpi = GetComponentInChildren<NpcOpinion>();
        }
        /// <summary>
        /// Each activation resets to the framed picture view and the big text frame, and hides
        /// NpcCount's exit button until OnNpcExit shows it again.
        /// </summary>
        private void OnEnable()
        {
            is_Close = true;
            OnPicOrgion();
            if (NpcCount.Instance != null)
            {
                NpcCount.Instance.ExitPlaneBtn.SetActive(false);
            }
            game_frame[1].SetActive(is_Close);
            game_frame[0].SetActive(!is_Close);
        }
        //初始化人物资料
        public void Set_Npc_Infomation(NpcModle m_Npc, int scenceIndex = 0, GameObject game = null)
        {
            // The scene index and return object are stored for OnNpcExit, which uses BackGame when
            // NpcCount has no instance.
            scenceIndx = scenceIndex;
            BackGame = game;
            m_Text[1].text = Game.Tool.FontTool.MateHobbyType(m_Npc.npc_hobby1);  //NPC爱好
            m_Text[2].text = Game.Tool.FontTool.MateHobbyType(m_Npc.npc_hobby2);  //NPC讨厌
            m_Text[4].text = FontTool.NpcAttribute1Tool(m_Npc.npc_attribute1);  //NPC属性
            m_Text[5].text = Game.Tool.FontTool.NpcAttribute1Tool(m_Npc.npc_attribute2); //NPC价值
            m_Text[7].text = m_Npc.npc_true_name; //NPC正式名字
            m_Text[8].text = Game.Tool.FontTool.NpcFactionTool(m_Npc.npc_faction); //NPC势力

            string nor_Npc_Pic = string.Empty;
            Transform t_Npc_Head = m_Pic.transform.GetChild(0);
            // The stand material is loaded with the "_0" suffix and the head child's material with
            // no suffix, so both come from the same NPC id.
            m_Pic.material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(m_Npc.npc_id, "_0");
            t_Npc_Head.GetComponent<Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(m_Npc.npc_id, null);

            //NPC介绍
            m_Path = m_Npc.npc_story;
            m_Text[9].text = m_Path;

            //NPC好感度
            int favor_Exp = m_Npc.Npc_Favor;
            // Assumes m_Favor holds at least ten markers; with Npc_Favor 3, markers 0, 1 and 2 are
            // shown and the rest are hidden.
            for (int i = 0; i < 10; i++)
            {
                m_Favor[i].SetActive(i < favor_Exp);
            }
            // Index into SpritePackerAtla.Packer for the reward button: 3 when mTypeFavor is 3,
            // otherwise 2.
            int num = 2;

            if (m_Npc.mTypeFavor == 3)
            {
                num = 3;
                // Listeners are cleared before adding because this method can run again on the
                // same panel, and the handlers would otherwise stack on each call.
                m_Button[3].onClick.RemoveAllListeners();
                m_Button[3].onClick.AddListener(() =>
                {
                    this.transform.GetChild(4).gameObject.SetActive(true);
                    // Shows child 4 and hides it after two seconds; Invoke finds EnmtyReward by
                    // its name string, so renaming that method silently stops the hide.
                    Invoke("EnmtyReward", 2f);
                });
            }
            else
            {
                m_Button[3].onClick.RemoveAllListeners();
                m_Button[3].onClick.AddListener(() =>
                {
                    OnNpcReward(m_Npc);
                });
            }
            //NPC 是否显示可以奖励
            Image m_Sprite = m_Button[3].GetComponent<Image>();
            m_Sprite.sprite = this.GetComponent<SpritePackerAtla>().Packer[num];
            m_Sprite.SetNativeSize();

            // Called after m_Path is set so the frame state and frame sprite are reset for the new
            // NPC.
            Set_Frame(true);
            //NPC 三个好感度 
            Zhenying[0].sprite = Resources.Load<Sprite>("UI/UINPC/" + LoadZhenyingSprite(m_Npc.npc_good + m_Npc.npc_chaos));
            Zhenying[1].sprite = Resources.Load<Sprite>("UI/UINPC/" + LoadZhenyingSprite(m_Npc.npc_nature));
            Zhenying[2].sprite = Resources.Load<Sprite>("UI/UINPC/" + LoadZhenyingSprite(m_Npc.npc_political));
            npcIntel.SetTradeLateInfo(m_Npc);

            npcOpi.SetNpcId(m_Npc);
        }
        void EnmtyReward()
        {
            this.transform.GetChild(4).gameObject.SetActive(false);
        }
        /// <summary>
        /// Full picture view: hides the background and info blocks, enlarges the image, raises it
        /// to y 753 and shows the whole fill.
        /// </summary>
        void OnPic()
        {
            m_Background.SetActive(false);
            m_Infomation.SetActive(false);
            m_Pic.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            m_Pic.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-20, 753);
            m_Pic.fillAmount = 1;
        }
        /// <summary>
        /// Framed view restored on each enable: scale 0.8, y 700, and a fill of 0.75 so only part
        /// of the image shows.
        /// </summary>
        void OnPicOrgion()
        {
            m_Background.SetActive(true);
            m_Infomation.SetActive(true);
            m_Pic.transform.localScale = v3_Orgion;
            m_Pic.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-20, 700);
            m_Pic.fillAmount = 0.75f;
        }
        private void OnNpcReward(NpcModle m_Npc)
        {
            // With NpcCount present, the whole check flow is handed to it and nothing below runs.
            if (NpcCount.Instance != null)
            {
                NpcCount.Instance.OnNpcCheck(m_Npc);
            }
            else
            {

                NpcFavorMode m_Current = Singleton<NpcFavorModeMgr>.Instance.Get_Favor_Dic(m_Npc.npc_id);
                if (m_Check == null)
                {

                    // The panel is created under this panel's parent, and its child 14 button is
                    // bound once to bring this display back.
                    string path = "Prefab/MainMenu/Npc_Favor_Reward";
                    GameObject _Check = HttpInitCreat.InitHttpInitCreat(path, this.transform.parent, Vector3.zero, 0);
                    m_Check = _Check.GetComponent<NpcCheck>();
                    m_Check.transform.GetChild(14).GetComponent<Button>().onClick.AddListener(() =>
                    {
                        this.gameObject.SetActive(true);
                    });
                }
                // This display is hidden while the check panel is shown; the bound button above
                // reverses that.
                this.gameObject.SetActive(false);
                m_Check.gameObject.SetActive(true);

                //Set_Npc_Check
                int up_exp = m_Npc.upexp - m_Npc.curr_exp;
                int fix_exp = m_Npc.Npc_Favor;
                // fix_exp is one below the favor level, with levels 0 and 1 both giving 0; for
                // example, favor 5 gives 4.
                if (fix_exp < 2)
                {
                    fix_exp = 0;
                }
                else
                {
                    fix_exp--;
                }

                m_Check.Set_Npc_Check(m_Current, up_exp, fix_exp);
            }
        }
        private void OnNpcExit()
        {
            // Drops the reward handler so a closed panel keeps no closure over the last NPC.
            m_Button[3].onClick.RemoveAllListeners();
            if (NpcCount.Instance != null)
            {
                NpcCount.Instance.ExitPlaneBtn.SetActive(true);
                NpcCount.Instance.Npc_infomation.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            }
            else
            {
                // Any exception from the return call is swallowed, which includes the case where
                // no return object was passed to Set_Npc_Infomation.
                try
                {
                    BackGame.GetComponent<MoveMainMenu>().MovePosition(false);
                }
                catch (Exception)
                {
                }
            }
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// 是否设置是大框 否则就是小框
        /// </summary>
        /// <param name="is_active"></param>
        public void Set_Frame(bool is_active)
        {
            // Frame 1 is the big frame and frame 0 the small one; exactly one is shown, and frame
            // 2's sprite follows the choice (Packer[1] for big, Packer[0] for small).
            game_frame[1].SetActive(is_active);
            game_frame[0].SetActive(!is_active);

            if (is_active)
            {
                game_frame[2].GetComponent<Image>().sprite = this.GetComponent<SpritePackerAtla>().Packer[1];
            }
            else
            {
                Text m_Frame = game_frame[0].GetComponentInChildren<Text>();
                m_Frame.text = m_Path;
                // The text's preferred height drives the frame size. GetComponentInChildren
                // returns the frame's own RectTransform, so the frame itself is resized.
                float m_offlineHeight = m_Frame.preferredHeight;
                RectTransform m_rect = game_frame[0].GetComponentInChildren<RectTransform>();
                // The top edge is set to the text height plus 80 above the bottom edge; with
                // offsetMin.y 20 and a preferred height of 300, offsetMax.y becomes 400.
                Vector2 m_offMax = new Vector2(m_rect.offsetMax.x, m_offlineHeight + m_rect.offsetMin.y + 80f);
                Debug.Log(m_rect.offsetMin);
                Debug.Log(m_rect.offsetMax);
                m_rect.offsetMax = m_offMax;

                game_frame[2].GetComponent<Image>().sprite = this.GetComponent<SpritePackerAtla>().Packer[0];
            }

        }

        //加载好感度
        private string LoadZhenyingSprite(string zhenying)
        {
            string m_sprite = string.Empty;
            // Maps nine two-part values, four element names and four short codes to sprite names
            // under UI/UINPC.
            switch (zhenying)
            {
                case "goodorder":
                    m_sprite = "NPCzhenying_1";
                    break;
                case "neutralorder":
                    m_sprite = "NPCzhenying_4";
                    break;
                case "evilorder":
                    m_sprite = "NPCzhenying_7";
                    break;
                case "goodneutral":
                    m_sprite = "NPCzhenying_2";
                    break;
                case "neutralneutral":
                    m_sprite = "NPCzhenying_5";
                    break;
                case "evilneutral":
                    m_sprite = "NPCzhenying_8";
                    break;
                case "goodchaos":
                    m_sprite = "NPCzhenying_3";
                    break;
                case "neutralchaos":
                    m_sprite = "NPCzhenying_6";
                    break;
                case "evilchaos":
                    m_sprite = "NPCzhenying_9";
                    break;
                case "earth":
                    m_sprite = "NPCzhenying_10";
                    break;
                case "water":
                    m_sprite = "NPCzhenying_11";
                    break;
                case "wind":
                    m_sprite = "NPCzhenying_12";
                    break;
                case "fire":
                    m_sprite = "NPCzhenying_13";
                    break;
                case "con":
                    m_sprite = "NPCzhenying_14";
                    break;
                case "lib":
                    m_sprite = "NPCzhenying_15";
                    break;
                case "res":
                    m_sprite = "NPCzhenying_16";
                    break;
                case "dis":
                    m_sprite = "NPCzhenying_17";
                    break;
                // Any other value, including null, gives an empty name.
                default:
                    m_sprite = string.Empty;
                    break;
            }
            return m_sprite;
        }
    }
}
