/*
 * Building an instance sends a delete_mail request for the given user id and a copied list of mail
 * ids, with no completion callback, and logs the JSON body.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Sockets;

public class DeleteMail
{
    public DeleteMail(string uid,List<string> mailid)
    {
        MailInfoSet mailInfoSet = new MailInfoSet();
        mailInfoSet.uid = uid;
        mailInfoSet.mail_id = new List<string>();

        for (int i = 0; i < mailid.Count; i++)
        {
            mailInfoSet.mail_id.Add(mailid[i]);
        }
        HttpPublishClient result = new HttpPublishClient(JsonUtility.ToJson(mailInfoSet), "delete_mail", null, 1);
        Debug.Log("发送删除协议内容：" + JsonUtility.ToJson(mailInfoSet));
    }
}
