using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友界面 (StringField.Prefab_Friends, scene "GameFriend"): the other player's ID typed into
/// friendsID is searched, or that player's request accepted or refused; btn_Add's HttpFriendsAdder
/// sends a request. Back returns to the main menu.
/// </summary>
public class FriendsUIForm : MonoBehaviour
{
    public InputField friendsID;

    public void OnClickSerach()
    {
        new SerachFriends(UserPlayer.Instance.uid, friendsID.text);
    }

    public void OnClickAccept()
    {
        new AcceptFriends(UserPlayer.Instance.uid, friendsID.text);
    }

    public void OnClickRefuse()
    {
        new RefuseFriends(UserPlayer.Instance.uid, friendsID.text);
    }

    public void BackToMain()
    {
        GameStartLogic.Instance.LoadScence(ScenceName.SNmain);
        GameStartLogic.Instance.loadOverDo();
    }
}
