/*
 * Loads the reward grid's data through its ScrollViewFormLoader, then calls SetReward.
 */
using UnityEngine;

public partial class NpcReward : MonoBehaviour
{
    public void ObjSetActive() {
        transform.Find("Npc_SurveyRewardPanel").Find("RewardGridContent").GetComponent<ScrollViewFormLoader>().ShowData();
        SetReward();
    }
}
