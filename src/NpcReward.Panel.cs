using UnityEngine;
using UnityEngine.UI;
using Game.ModleMate;
using Game.Tool;
public partial class NpcReward : MonoBehaviour
{
    private SkillModleMgr skillModle;
    private NPCIntelligence npcIntel;

    private string npcId;

    private Transform skill;
    private Transform cloth;
    private Button defineBtn;

    private IconView icon;
    void Awake()
    {
        skillModle = SkillModleMgr.Intante;
        npcIntel = NPCIntelligence.Instance;
        skill = this.transform.Find("BackGround").Find("Reward").Find("Skill");
        cloth = this.transform.Find("BackGround").Find("Reward").Find("Cloth");
        defineBtn = this.transform.Find("BackGround").Find("ButtonDefine").GetComponent<Button>();
        defineBtn.onClick.AddListener(OnClickClose);
        icon = cloth.GetComponentInChildren<IconView>();
    }

    private void SetReward()
    {
        // Reads whichever npc NPCIntelligence currently holds, so that must be set before this
        // panel is shown.
        npcId = npcIntel.NpcMod.npc_id;
        // A null awardCloth means the row's reward type was anything but "cloth", and awardId is
        // then read as a skill id.
        if (npcIntel.ReadNpcInt.Intelligence[npcId].awardCloth == null)
        {
            SetSkill();
        }
        else
        {
            SetCloth();
        }
    }

    private void SetSkill()
    {
        skill.gameObject.SetActive(true);
        int TempSkillId = npcIntel.ReadNpcInt.Intelligence[npcId].awardId;
        skill.GetComponentInChildren<Text>().text = skillModle.GetSkill(TempSkillId).SkillInfo;
    }

    private void SetCloth()
    {
        cloth.gameObject.SetActive(true);
        int TempClothID = npcIntel.ReadNpcInt.Intelligence[npcId].awardId;
        ClothModle TempCloth = ClothModleMgr.Instance.ClothIdToClothModleGet(TempClothID);
        Material mat = AssetsBundleManage.Instance.LoadAbundleIcon(TempCloth.AbundleName, TempCloth.CCDIcon, TempCloth.CCDType);
        // Picks the frame sprite suffix from rarity; as both branches test the same bound, only 2
        // or 0 ever result.
        int dress_num;
        if (TempCloth.CCDrarity > 4)
        {
            dress_num = 2;
        }
        else if (TempCloth.CCDrarity > 4)
        {
            dress_num = 1;
        }
        else
        {
            dress_num = 0;
        }
        Sprite frameSprite = HttpInitCreat.LoadSprite("UI/FreeCloth/frame_" + dress_num);
        icon.SetText(0, TempCloth.CCDrarity, TempClothID, TempCloth.CCDname, mat, frameSprite, false);
    }

    private void OnClickClose()
    {
        if (BackMainManage.Instance != null)
        {

            BackMainManage.Instance.SetNorBlur();
        }
        // Both reward sections are hidden on close so the next opening shows only the one chosen
        // then.
        skill.gameObject.SetActive(false);
        cloth.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
