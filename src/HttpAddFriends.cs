/*
 * Wraps the friend-related HTTP calls. Each class builds a FriendsAdder body with the user's id
 * and the target's id, serializes it to JSON and sends it through HttpPublishClient with an action
 * name and a callback taking the reply text and an error code. Sending happens in the constructor,
 * so creating an object issues the request. Only AddFriends acts on its reply, updating the
 * friends screen and recording errors in errsave.
 */
using Game.Sdk;
using Game.Script.Entity;
using Game.Sockets;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

public class FriendsAdder
{
    /// <summary>
    /// Field names become the JSON keys, since JsonUtility serializes public fields by name.
    /// </summary>
    public string uid;
    public string target_user_id;
}
public class SerachFriends
{
    public SerachFriends(string UserID, string FriendsID)
    {
        new HttpPublishClient(JsonUtility.ToJson(new FriendsAdder()
        {
            uid = UserID,
            target_user_id = FriendsID
        }), "search_player", FriendsSerachsmg, 1);
    }
    public void FriendsSerachsmg(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {
            return;
        }
    }
}
public class AddFriends
{
    GameObject mErrorPromt;
    public AddFriends(string UserID, string FriendsID)
    {

        // A request to oneself is not sent; instead a prompt with language text 21007 is shown
        // under PartyMainBack and destroyed after 2 seconds.
        if (UserID != FriendsID)
        {
            new HttpPublishClient(JsonUtility.ToJson(new FriendsAdder()
            {
                uid = UserID,
                target_user_id = FriendsID
            }), "send_friend_request", FriendsAdderSmg, 1);
            // The SDK is notified as soon as the request is sent, before its reply arrives.
            SdkManage.SdkBridgeSame.AddFriend();
        }
        else
        {
            if (mErrorPromt == null)
            {
                mErrorPromt = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", GameObject.Find("PartyMainBack").transform, Vector3.zero, 0);
                mErrorPromt.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21007");
                GameObject.Destroy(mErrorPromt.gameObject, 2);
            }
        }
    }
    

    public void FriendsAdderSmg(string smg, int error)
    {
        Debug.Log(smg);
        Debug.Log(error);
        if (error != 0)
        {
            // The code is kept in the static errsave.error, then shown with ErrorSmgPrompt under
            // PartyMainBack.
            errsave.error = error;
            Debug.Log(errsave.error);
            HttpLoop.Instance.ErrorSmgPrompt(error, GameObject.Find("PartyMainBack").transform, null);
            return;
        }

        else
        {
            var Sado = SimpleJSON.JSONNode.Parse(smg);
            var Ndata = Sado[HttpKeys.Key_data];//返回字段data

            // The reply's data.nickname is stored in HttpFriendsAdder.friendName, then inserted in
            // pink into language text 21008 on the friends menu.
            HttpFriendsAdder.friendName = Ndata["nickname"];
            if (error == 0)
            {
                GameObject.Find("btn_Add").GetComponent<HttpFriendsAdder>().AddFriendsSuccessTip.gameObject.SetActive(true);
                // This chain of child indexes must match the friends menu hierarchy, or it throws
                // or writes into a different Text.
                GameObject.Find("MainMenu_Friends(Clone)").transform.GetChild(2).GetChild(0).GetChild(4).GetChild(0).GetComponent<Text>().text = string.Format(Singleton<Language>.Instance.Get("21008"), "<color=#FF81B1FF>" + HttpFriendsAdder.friendName + "</color>");
                GameObject.Find("btn_Add").GetComponent<HttpFriendsAdder>().CoroutineStater();
            }
        }


    }
}
public class RefuseFriends
{
    public RefuseFriends(string UserID, string FriendsID)
    {
        new HttpPublishClient(JsonUtility.ToJson(new FriendsAdder()
        {
            uid = UserID,
            target_user_id = FriendsID
        }), "remove_friend_request", FriendsRefuseSmg, 1);
    }

    public void FriendsRefuseSmg(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {
            return;
        }


    }
}
public class AcceptFriends
{
    public AcceptFriends(string UserID, string FriendsID)
    {
        new HttpPublishClient(JsonUtility.ToJson(new FriendsAdder()
        {
            uid = UserID,
            target_user_id = FriendsID
        }), "process_friend_request", FriendsAcceptSmg, 1);
    }

    public void FriendsAcceptSmg(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {
            return;
        }
        else
        {
            var Sado = SimpleJSON.JSONNode.Parse(smg);
        }
    }

}

public class errsave
{
    /// <summary>
    /// Last non-zero error code from an add-friend reply; a successful reply leaves it unchanged.
    /// </summary>
    public static int error;
}
