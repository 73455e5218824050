using System.Collections.Generic;
using Game.ModleMate;
using RCSV;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 调查奖励表: one cell per row of NpcIntelUnlock.csv (child 0 is the cell copied when more are
/// needed); a cell's child 0 text is the npc's name, child 1 text its reward (a cloth's name, else
/// a skill's text, as NpcReward reads it).
/// </summary>
public class ScrollViewFormLoader : MonoBehaviour
{
    public void ShowData()
    {
        List<ReadNpcIntelCsv> form = new List<ReadNpcIntelCsv>(NPCIntelligence.Instance.ReadNpcInt.Intelligence.Values);
        GameObject cell = transform.GetChild(0).gameObject;
        while (transform.childCount < form.Count)
        {
            Instantiate(cell, transform);
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.GetChild(i);
            trans.gameObject.SetActive(i < form.Count);
            if (i < form.Count)
            {
                trans.GetChild(0).GetComponent<Text>().text = form[i].npcName;
                trans.GetChild(1).GetComponent<Text>().text = form[i].awardCloth == null ?
                    SkillModleMgr.Intante.GetSkill(form[i].awardId).SkillInfo :
                    ClothModleMgr.Instance.ClothIdToClothModleGet(form[i].awardId).CCDname;
            }
        }
    }
}
