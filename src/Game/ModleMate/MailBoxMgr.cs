/*
 * Fetches the mail list over HTTP when the panel starts and rebuilds one MialItem row per mail
 * under the scroll view's content. Claims arrive as the "ReceiveMail" event with a mail id; the
 * handler is added in Awake and removed in OnDestroy. A successful claim triggers a refresh and a
 * new list fetch. The ticked ids collected in the static deleteString are sent by OnClickDelete,
 * which also removes the matching rows. Both the delete and every list reload empty that list.
 */
using System.Collections.Generic;
using Game.Sockets;
using Game.Tool;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

namespace Game.ModleMate
{
    /// <summary>
    /// 邮箱界面 (Prefab/MailBox/MailBoxPlane): lists the mails as MialItem rows, claims one on
    /// "ReceiveMail" and deletes the ticked ones. Child 0 is the panel: its child 0 the scroll view
    /// (rows under its child 0), child 6 the confirm of a single delete (MialItem), child 7 the
    /// button that deletes the ticked mails.
    /// </summary>
    public class MailBoxMgr : MonoBehaviour
    {
        /// <summary>
        /// 勾选要删除的邮件 id
        /// </summary>
        public static List<string> deleteString = new List<string>();

        /// <summary>
        /// Only these keys reach a row, each only when the mail has it. The order here is the order
        /// of the UpdateShow calls.
        /// </summary>
        private static readonly string[] mailKeys = { HttpKeys.KeyId, HttpKeys.KeyTitle, HttpKeys.KeySendTime,
            HttpKeys.KeyContent, HttpKeys.KeyReceiverId, HttpKeys.KeyExtraNor };

        private Transform content;

        void Awake()
        {
            content = transform.GetChild(0).GetChild(0).GetChild(0);
            transform.GetChild(0).GetChild(7).GetComponent<Button>().onClick.AddListener(OnClickDelete);
            Singleton<EventDispatch>.Instance.AddEvent<string>("ReceiveMail", OnReceiveMail);
        }

        void Start()
        {
            ItemStart();
        }

        void OnDestroy()
        {
            Singleton<EventDispatch>.Instance.RemoveEvent<string>("ReceiveMail", OnReceiveMail);
        }

        /// <summary>
        /// 刷新邮件列表
        /// </summary>
        public void ItemStart()
        {
            SerializeMode mode = new SerializeMode();
            mode.Set();
            new HttpPublishClient(JsonUtility.ToJson(mode), "get_mail_list", ReceiveList, 1);
        }

        /// <summary>
        /// data.mail_list: [{id, title, content, send_time, receiver_id, ExtraNor, extra_data:[{extra_type, extra_num, extra_id}]}]
        /// </summary>
        private void ReceiveList(string smg, int error)
        {
            if (error != 0)
            {
                // On an error the prompt is shown and the rows already listed stay as they were.
                HttpLoop.Instance.ErrorSmgPrompt(error, transform);
                return;
            }
            for (int i = content.childCount - 1; i >= 0; i--)
            {
                Destroy(content.GetChild(i).gameObject);
            }
            // The old rows and the ticks are dropped together, so no tick can point at a mail that
            // is no longer listed.
            deleteString.Clear();
            JSONNode list = JSONNode.Parse(smg)[HttpKeys.Key_data]["mail_list"];
            for (int i = 0; i < list.Count; i++)
            {
                JSONNode mail = list[i];
                JSONNode extra = mail[HttpKeys.KeyExtraData];
                MialItem item = HttpInitCreat.InitHttpInitCreat("Prefab/MailBox/MailItem", content).GetComponent<MialItem>();
                item.MAILID = mail[HttpKeys.KeyId];
                // 有附件的领取, 没有的删除
                item.TYPE = extra.Count > 0 ? 1 : 2;
                IUpdateShow show = item;
                // 未领取的附件数
                int count = (string)mail[HttpKeys.KeyReceiverId] == "-1" ? extra.Count : 0;
                // Every present key is passed with the same attachment count. For example, a mail
                // with receiver_id "-1" and 3 attachments sends 3 each time, and any other
                // receiver_id sends 0.
                foreach (string key in mailKeys)
                {
                    if (mail[key] != null)
                    {
                        show.UpdateShow(key, (string)mail[key], count);
                    }
                }
                for (int j = 0; j < extra.Count; j++)
                {
                    // After the mail's own fields, each attachment follows as (type, number, id)
                    // through the other UpdateShow overload.
                    show.UpdateShow((string)extra[j][HttpKeys.KeyExtraType], (string)extra[j][HttpKeys.KeyExtraNum], (string)extra[j][HttpKeys.KeyExtraId]);
                }
            }
        }

        /// <summary>
        /// 领取附件
        /// </summary>
        private void OnReceiveMail(string mailId)
        {
            new HttpPublishClient(JsonUtility.ToJson(new MailRead(mailId)), "read_mail", ReceiveRead, 1);
        }

        private void ReceiveRead(string smg, int error)
        {
            if (error != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(error, transform);
                return;
            }
            // After a claim, NetRefresh's check runs first and then the list is fetched again, so
            // the rows show the claimed state.
            SingetonMono<NetRefresh>.Instance.MsgSendCheak();
            ItemStart();
        }

        /// <summary>
        /// 删除勾选的邮件
        /// </summary>
        private void OnClickDelete()
        {
            // The request gets the shared id list, and the matching rows are destroyed at once
            // without waiting for the server's answer.
            new DeleteMail(UserPlayer.Instance.uid, deleteString);
            foreach (MialItem item in content.GetComponentsInChildren<MialItem>())
            {
                if (deleteString.Contains(item.MAILID))
                {
                    Destroy(item.gameObject);
                }
            }
            deleteString.Clear();
        }
    }
}
