using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Script.Entity
{
    /// <summary>
    /// 添加好友按钮 (btn_Add of the friends panel): a click sends send_friend_request for the ID
    /// typed; after it succeeds AddFriends shows AddFriendsSuccessTip, and CoroutineStater hides it
    /// again two seconds later.
    /// </summary>
    public class HttpFriendsAdder : MonoBehaviour
    {
        /// <summary>
        /// 对方昵称, from the last send_friend_request reply
        /// </summary>
        public static string friendName;

        public GameObject AddFriendsSuccessTip;

        /// <summary>
        /// 对方ID的输入框
        /// </summary>
        public InputField friendsID;

        /// <summary>
        /// 添加好友: send_friend_request with the player's uid and the ID typed
        /// </summary>
        public void OnClickAdd()
        {
            new AddFriends(UserPlayer.Instance.uid, friendsID.text);
        }

        public void CoroutineStater()
        {
            StartCoroutine(HideSuccessTip());
        }

        IEnumerator HideSuccessTip()
        {
            yield return new WaitForSeconds(2f);
            AddFriendsSuccessTip.SetActive(false);
        }
    }
}
