/*
 * Inspector holder for the task finish panel: name and exp texts, reward slots, a confirm button,
 * and an exp bar exposed read-only.
 */
using Loot;
using UnityEngine;
using UnityEngine.UI;
public class TaskOther : MonoBehaviour {
    //任务名称
    public Text taskName;
    //任务经验
    public Text taskExp;
    //任务奖品
    public TaskRewardUI[] taskItem;
    public Button taskBtn;

    [SerializeField]
    private ExpBar exp_bar;

    public ExpBar Exp_bar {
        get {
            return exp_bar;
        }
    }
}
