/*
 * Static helpers that check a server reply for errors, showing the prompt through
 * HttpCheckClient.ReceiveSucces, before reading values from it.
 */
using SimpleJSON;

namespace Game.Sockets
{
    public class HttpJsonParse
    {
        /// <summary>
        /// 处理返回结果
        /// </summary>
        /// <param name="content">处理的url返回结果</param>
        /// <param name="http">http对象</param>
        /// <param name="isError">出错？</param>
        /// <returns></returns>
        static JSONNode ErrorJsonParse(string content, HttpCheckClient http, out bool isError)
        {
            isError = false;
            JSONNode jn = null;
            // The literal "-1" skips parsing; code 10001 is prompted and the node stays null.
            if (content == "-1")
            {
                isError = !http.ReceiveSucces(10001);
            }
            if (!isError)
            {
                jn = JSONNode.Parse(content);
                // A nonzero result code marks an error, but the parsed node is still returned.
                isError = !http.ReceiveSucces(jn[HttpKeys.Key_result].AsInt);
            }
            return jn;
        }

        /// <summary>
        /// PVP返回参数
        /// </summary>
        /// <param name="content"></param>
        /// <param name="http"></param>
        /// <returns></returns>
        public static JSONNode RivalPvp(string content, HttpCheckClient http)
        {
            bool isError = false;
            JSONNode jn = ErrorJsonParse(content, http, out isError);
            // Callers get null on any error, so null means the prompt was already shown.
            if (isError)
                jn = null;
            return jn;
        }

        /// <summary>
        /// 行走模式判定
        /// </summary>
        /// <param name="content">http返回结果</param>
        /// <param name="http">http对象</param>
        /// <returns>行走模式</returns>
        public static string WalkType(string content, HttpCheckClient http)
        {
            string type = string.Empty;
            bool isError = false;
            JSONNode jn = ErrorJsonParse(content, http, out isError);
            // Example: a "-1" reply returns an empty string, and a reply with result 0 returns
            // data.type as a string.
            if (!isError)
                type = jn[HttpKeys.Key_data][HttpKeys.Key_type].ToString(false);
            return type;
        }
    }
}
