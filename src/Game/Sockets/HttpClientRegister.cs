/*
 * Posts a registration (username, password, static operId and key id) to "new_register". On
 * success it stores the returned account id and logs straight in with the same credentials. On
 * error it shows a prompt under "BackGround" and stops.
 */
using System;
using UnityEngine;
using Game.Tool;

namespace Game.Sockets
{
    [Serializable]
    public class Register
    {
        public string username;
        public string password;
        public string operation_id;
        public string key_id;
    }

    public class HttpClientRegister
    {

        private GameObject SetNamePanel;
        Register mRegister;
        /// <summary>
        /// Static and copied into each request at construction, so it must be set before a
        /// HttpClientRegister is created.
        /// </summary>
        public static string operId;

        public HttpClientRegister(string username, string password,string key_id)
        {
            mRegister = new Register();
            mRegister.username = username;
            mRegister.password = password;
            mRegister.operation_id = operId;
            mRegister.key_id = key_id;
            new HttpPublishClient(JsonUtility.ToJson(mRegister), "new_register", RegisterSmg, LogoUIForm.EmsgType.CHAT_MSG);
        }

        void RegisterSmg(string smg, int error)
        {
            Debug.Log(smg);
            if (error != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(error, GameObject.Find("BackGround").transform);
                return;
            }
            SimpleJSON.JSONNode pares = SimpleJSON.JSONNode.Parse(smg);
            SimpleJSON.JSONNode data = pares[HttpKeys.Key_data];
            SimpleJSON.JSONData uid = (SimpleJSON.JSONData)data["account_id"];
            UserPlayer.Instance.uid = uid.ToString(false);
            // The stored request supplies the credentials. The login uses the default index 0.
            new HttpClientLoginer(mRegister.username, mRegister.password);
        }
    }
}
