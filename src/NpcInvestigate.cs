/*
 * A popup that sends the unlock request for one intelligence slot and applies the server's answer.
 * NPCIntelligence sets NpcId and IntelNum before showing it. On success it marks the slot
 * unlocked, refreshes the intelligence panel, and requests the completion award if all four slots
 * are unlocked. It then reduces local material counts, triggers a network refresh and closes.
 * Award and Unlock are the JSON request bodies.
 */
using System;
using System.Collections.Generic;
using Game.Award;
using Game.Sockets;
using RCSV;
using UnityEngine;
using UnityEngine.UI;

public class NpcInvestigate : MonoBehaviour {
    private string npcId;//传过来的npcId
    private int intelNum;//当前是第几个解锁
    private NpcModleMgr m_Npc_Manage;//npc管理对象
    private NpcModle npcMod;//保存npc
    private NPCIntelligence npcIntel;
    private Button closeBtn;
    private Button unlockBtn;
    private IAwardType awardCloth;
    private bool returnEvent;

    void Awake() {
        if(m_Npc_Manage == null) {
            m_Npc_Manage = Singleton<NpcModleMgr>.Instance;
        }

        closeBtn = transform.Find("BackGround").Find("ButtonClose").GetComponent<Button>();
        unlockBtn=transform.Find("BackGround").Find("ButtonInvestigate").GetComponent<Button>();


        closeBtn.onClick.AddListener(OnClickClose);
        unlockBtn.onClick.AddListener(OnClickUnlock);
        // The popup is instantiated by NPCIntelligence, so its singleton is already set here.
        npcIntel = NPCIntelligence.Instance;
        returnEvent = false;
    }
    private void OnClickClose() {
        transform.Find("Image").gameObject.SetActive(false);

        if(BackMainManage.Instance != null) {
            BackMainManage.Instance.SetNorBlur();
        }
        gameObject.SetActive(false);
    }
    //解锁按钮响应
    private void OnClickUnlock() {
        // The handler is removed while the request is pending and re-added by ChangeInf on any
        // response, so repeated clicks send one request.
        unlockBtn.onClick.RemoveAllListeners();
        Unlock unlock = new Unlock(npcId, intelNum);
        HttpPublishClient hpc = new HttpPublishClient(JsonUtility.ToJson(unlock), "buy_npc_intel",ChangeInf,1);
    }

    private void ChangeInf(String smg,int error) {
        unlockBtn.onClick.AddListener(OnClickUnlock);
        if(error != 0) {
            HttpLoop.Instance.ErrorSmgPrompt(error, BackMainManage.Instance.parentPlane);
            return;
        }


        npcMod = m_Npc_Manage.GetNpcModle(npcId);
        // intelNum is one-based, so slot index intelNum - 1 is marked unlocked.
        npcMod.isUnlock[intelNum - 1] = 1;
        npcIntel.SetTradeLateInfo(npcMod);
        Debug.Log("判断是否全部解锁");
        IsAllUnlock();
        //合成后删除当前材料
        RemoveGen();
        SingetonMono<NetRefresh>.Instance.MsgSendCheak();
        OnClickClose();
    }

    private void RemoveGen() {
        List<Game.ModleMate.PartyMainGen> smgList = SendMessageGen.smgSortGen;
        // For each required material, one unit is taken from the last matching entry with a
        // non-zero count, scanning backwards.
        foreach(TradeVersion.TeadeGen temp in npcIntel._TradeVersion.TeadeGens) {
            int smgListLength = smgList.Count;
            for(int k = smgListLength - 1; k >= 0; k--) {
                if(temp.Id == smgList[k].GenType && temp.rate == smgList[k].GenRare) {
                    if(smgList[k].GeninNum != 0) {
                        smgList[k].GeninNum--;
                        break;
                    }
                }
            }
        }
    }
    //判断是否解锁
    private void IsAllUnlock() {
        // Unlock flags are summed, so the award request goes out only when they total 4, e.g. [1,
        // 1, 1, 1].
        int flag = 0;
        npcMod = m_Npc_Manage.GetNpcModle(npcId);
        foreach(int i in npcMod.isUnlock) {
            flag += i;
        }
        Debug.Log($@"解锁的个数：{flag}");
        if(flag==4) {
            Award award = new Award(npcId);
            HttpPublishClient hpc = new HttpPublishClient(JsonUtility.ToJson(award), "get_npc_intel_complete_award",EventGetAward,1);
            Debug.Log(@"发送解锁信息：" + hpc);
        }
    }

    private void EventGetAward(String smg,int error) {
        Debug.Log(error);
        if(error != 0) {
            HttpLoop.Instance.ErrorSmgPrompt(error, BackMainManage.Instance.parentPlane);
            return;
        }
        // The clothing award is shown only if the CSV entry has one. It goes under
        // BackMainManage's panel when that exists, otherwise under ParentTransform.
        awardCloth =npcIntel.ReadNpcInt.Intelligence[npcId].awardCloth;
        if(awardCloth != null) {

            int id=npcIntel.ReadNpcInt.Intelligence[npcId].awardId;
            if(BackMainManage.Instance !=null)
                awardCloth.AwardShow(id, BackMainManage.Instance.parentPlane,EmptyMethod, 1);
            else if(ParentTransform.TransParent != null) {
                awardCloth.AwardShow(id, ParentTransform.TransParent, EmptyMethod, 1);
            }
            Debug.Log("服装的id"+id);
        }
    }

    /// <summary>
    /// A no-op callback passed to AwardShow.
    /// </summary>
    private void EmptyMethod() {
    }

    public string NpcId {
        set {
            npcId = value;
        }
    }

    public int IntelNum {
        set {
            intelNum = value;
        }
    }
}

[Serializable]
public class Award: SerializeMode {
    public string npc_id;
    public Award(string id) {
        // Set() from the base class runs before npc_id is assigned.
        Set();
        npc_id = id;

    } 
}

[Serializable]
public class Unlock: SerializeMode {
    public string npc_id;
    public int npc_intel_num;
    public Unlock(string id, int num) {
        // Set() runs first; npc_intel_num carries the one-based slot number.
        Set();
        npc_id = id;
        npc_intel_num = num;

    }
}
