using System.Collections;
using UnityEngine;

namespace Game.Script.Entity
{
    /// <summary>
    /// 添加好友按钮 (btn_Add of the friends panel): after send_friend_request succeeds AddFriends
    /// shows AddFriendsSuccessTip, and CoroutineStater hides it again two seconds later.
    /// </summary>
    public class HttpFriendsAdder : MonoBehaviour
    {
        /// <summary>
        /// 对方昵称, from the last send_friend_request reply
        /// </summary>
        public static string friendName;

        public GameObject AddFriendsSuccessTip;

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
