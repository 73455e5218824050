/*
 * Posts a username and password as JSON to "login" and handles the reply in LoginerSmg. Error
 * 74002 takes a waiting branch: it builds a randomized wait from the static counters and the
 * server's queue_len, and shows a countdown through NoticeUIForm. Any other error shows a prompt
 * under the "BackGround" object. On success it resets the counters, stores the token and account
 * id, and loads the GameStart scene. The counters are static, so the wait estimate grows across
 * repeated login attempts until one succeeds.
 */
using System;
using UnityEngine;
using Game.Tool;
using UnityEngine.SceneManagement;

namespace Game.Sockets
{ 
    [Serializable]
    public class Loginer
    {
        public string username;
        public string password;
    }

    public class HttpClientLoginer
    {
        /// <summary>
        /// Accumulated wait in seconds, shared by all instances and set back to 0 only by a
        /// successful login.
        /// </summary>
        private static int tatolLogin;
        private GameObject SetNamePanel;
        private static int n_index;
        private static  int countLogin = 1;
        public HttpClientLoginer(string username, string password, int index = 0)
        {
            Loginer mLoginer = new Loginer();
            mLoginer.username = username;
            mLoginer.password = password;
            // n_index is static, so the callback reads the index of the most recently constructed
            // loginer.
            n_index = index;
            new HttpPublishClient(JsonUtility.ToJson(mLoginer), "login", LoginerSmg, LogoUIForm.EmsgType.CHAT_MSG);
        }

        void LoginerSmg(string smg, int error)
        {
            Debug.Log(error);
            if (error == 74002)
            {
                if (n_index == 1)
                {
                    countLogin += 1;
                    // Index 1 retries raise countLogin first, which widens the range. From
                    // countLogin 1 it becomes 2, and Range(60, 180) adds 60 to 179 seconds.
                    tatolLogin += UnityEngine.Random.Range(60, (countLogin+1) * 60);
                }
                // A first wait that is still 0 gets its initial 60 to (countLogin+1)*60 seconds
                // here.
                if (tatolLogin == 0)
                {
                    tatolLogin += UnityEngine.Random.Range(60, (countLogin + 1) * 60);
                }
                SimpleJSON.JSONNode p = SimpleJSON.JSONNode.Parse(smg);
                int  s = p[HttpKeys.Key_data]["queue_len"].AsInt;
                // Adds 1 to 29 seconds of jitter and one second per ten queued players. For
                // example, tatolLogin 100 with queue_len 25 gives 100 + r + 2.
                int time = tatolLogin + UnityEngine.Random.Range(1, 30)+(s / 10);
                Debug.Log(string.Format("{0:D2}:{1:D2}:{2:D2}", tatolLogin / 3600, tatolLogin / 60, tatolLogin % 60));
                // Splits the total into hours, minutes and seconds. For example, 3725 becomes 1,
                // 2, 5.
                NoticeUIForm.Inistance.StartIEnumerator(time / 3600, (time % 3600) / 60, (time % 3600) % 60, s);
                return;
            }
            if (error != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(error, GameObject.Find("BackGround").transform);
                return;
            }
            // Success resets the shared counters, so the next waiting period starts again from a
            // 60 to 120 second range.
            countLogin = 1;
            tatolLogin = 0;
            SimpleJSON.JSONNode pares = SimpleJSON.JSONNode.Parse(smg);
            SimpleJSON.JSONNode data = pares[HttpKeys.Key_data];
            SimpleJSON.JSONData uid = (SimpleJSON.JSONData)data["account_id"];
            HttpPublishClient.Token = (string)data["token"];
            UserPlayer.Instance.uid = uid.ToString(false); 
            SceneManager.LoadScene("GameStart");
        }
    }
}
