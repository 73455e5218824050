/*
 * Updates a dialogue portrait: the stand argument picks the player's own portrait, another
 * character's body and face, or nothing, and the name argument separately sets the name label. The
 * word 主角 selects the player for either argument. Other characters load as bundle materials or as
 * sprites depending on HttpPublishClient.loadMode, and the face falls back to variant 0 when the
 * requested one is unusable.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Game.Sockets;

public class PartyDialogPlayer : MonoBehaviour
{
    /// <summary>
    /// 用于非主角的立绘
    /// </summary>
    [SerializeField]
    Image dialog_player;

    /// <summary>
    /// 用于非主角的表情
    /// </summary>
    [SerializeField]
    Image dialog_player_facial;
    /// <summary>
    /// 非主角用的名字
    /// </summary>
    [SerializeField]
    Text dialog_player_name;

    /// <summary>
    /// 主角的
    /// </summary>
    public Image dialog_playerMain; //- 更换立绘
    /// <summary>
    /// 是否在左右边
    /// </summary>
    public bool is_left_right;
    /// <summary>
    /// 随立绘而刷新名字和表情
    /// </summary>
    /// <param name="fac">表情</param>
    /// <param name="name">名字，写为‘主角’时是玩家自身名字</param>
    /// <param name="stand">立绘文件夹名</param>
    public void Facial_Name_Stand(string fac, string name, string stand, bool isNew = false)
    {
        // 人物显示
        if (stand == null)
        {
            // 隐藏主角名字和表情
            if (dialog_playerMain != null)
            {
                // With no stand every portrait image is hidden; the name is still handled below.
                dialog_playerMain.gameObject.SetActive(false);
            }
            //隐藏非主角名字和表情
            dialog_player.gameObject.SetActive(false);
            dialog_player_facial.gameObject.SetActive(false);
        }
        else if (stand == "主角")
        {
            //隐藏非主角名字和表情
            dialog_player.gameObject.SetActive(false);
            dialog_player_facial.gameObject.SetActive(false);

            // Any exception while showing the player's portrait is swallowed, leaving the other
            // character's images hidden.
            try
            {
                dialog_playerMain.gameObject.SetActive(true);
                // isNew picks between two fixed screenshot sprites for the player.
                if (!isNew)
                {
                    dialog_playerMain.sprite = Resources.Load("AbundleCloth/Screenshot/OrgionCloth", typeof(Sprite)) as Sprite;
                }
                else
                {
                    dialog_playerMain.sprite = Resources.Load("AbundleCloth/Screenshot/Textur1", typeof(Sprite)) as Sprite;
                }
            }
            catch
            {

            }
        }
        else
        {
            // 隐藏主角名字和表情
            if (dialog_playerMain != null)
            {
                dialog_playerMain.gameObject.SetActive(false);
            }
            //隐藏非主角名字和表情
            dialog_player.gameObject.SetActive(false);
            dialog_player_facial.gameObject.SetActive(false);

            // An empty stand reaches this branch and leaves every portrait hidden.
            if (!string.IsNullOrEmpty(stand))
            {
                if (HttpPublishClient.loadMode == eLoadMode.Abundle)
                {
                    dialog_player.material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(stand, null);
                    dialog_player.gameObject.SetActive(true);
                    //是否使用表情替换
                    int tem = 0;
                    // An unparsable or out-of-range fac becomes 0, so both "9" and "x" load the
                    // "_0" face material.
                    int.TryParse(fac, out tem);
                    if (tem < 0 || tem > 6)
                    {
                        tem = 0;
                    }
                    dialog_player_facial.material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(stand, "_" + tem);
                    dialog_player_facial.gameObject.SetActive(true);
                }
                else
                {
                    // Body and face sprites come from AbundleNPC/stand/stand and
                    // AbundleNPC/stand/stand_fac, so stand A with fac 2 gives AbundleNPC/A/A_2;
                    // the body is shown only if it loaded.
                    dialog_player.sprite = HttpInitCreat.LoadSprite("AbundleNPC/" + stand + "/" + stand);
                    if (dialog_player.sprite != null)
                    {
                        dialog_player.gameObject.SetActive(true);
                    }
                    Sprite facial = HttpInitCreat.LoadSprite("AbundleNPC/" +  stand + "/"  + stand + "_" + fac);
                    if (facial == null)
                    {
                        facial = HttpInitCreat.LoadSprite("AbundleNPC/" + stand + "/" + stand + "_0");
                    }
                    // The face image is shown even when the _0 fallback also fails to load.
                    dialog_player_facial.gameObject.SetActive(true);
                    dialog_player_facial.sprite = facial;
                }
            }
        }
        //名字显示部分
        if (name == null)
        {
            dialog_player_name.gameObject.SetActive(false);
        }
        else if (name == "主角")
        {
            dialog_player_name.gameObject.SetActive(true);
            // The nickname is used only when the playerName flag is set and the nickname is
            // non-empty; otherwise the localised text for key 21057 appears.
            if (UserPlayer.Instance.playerName && !string.IsNullOrEmpty(UserPlayer.Instance.Nick))
            {
                dialog_player_name.text = UserPlayer.Instance.Nick;
            }
            else
            {
                dialog_player_name.text = Singleton<Language>.Instance.Get("21057");
            }
        }
        else
        {
            // Any other name is shown as given.
            dialog_player_name.gameObject.SetActive(true);
            dialog_player_name.text = name;
        }
    }

}
