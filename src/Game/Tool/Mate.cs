/*
 * Static helpers that parse a JSON string with SimpleJSON and return part of it as text, an int, a
 * string array or a dictionary, plus a prefab loader over Resources. No method keeps state; each
 * one parses its input again, so reading several fields of one response parses it once per call.
 * ToString results are nodes serialized back to JSON text. NodeSimple with an array name
 * reserializes that array and passes the text to ArraySimple, which parses it a second time.
 */
using UnityEngine;

using System.Collections.Generic;
using SimpleJSON;

namespace Game.Tool
{
    public class Mate
    {
        /// <summary>
        /// 加载 path对应的预制件并返回
        /// </summary>
        /// <param name="path">预制件对应路径</param>
        public static GameObject InstantiateTool(string path)
        {
            // Returns the loaded asset itself, or null when nothing is at the path or the asset is
            // not a GameObject; no scene copy is made here.
            GameObject g= Resources.Load(path) as GameObject;
            return g;
        }

        /// <summary>
        /// 解析pLine中对应的data值
        /// </summary>
        /// <param name="pLine">json串</param>
        public static string LindSimple(string pLine, string data)
        {
            JSONNode json = JSONNode.Parse(pLine);
            string gdata = json[data].ToString();
            return gdata;
        }

        /// <summary>
        /// Gives the same result as LindSimple called with "data" as the key.
        /// </summary>
        public static string LindSimpleData(string pLine)
        {
            JSONNode json = JSONNode.Parse(pLine);
            string gdata = json["data"].ToString();
            return gdata;
        }

        /// <summary>
        /// 返回 pline里面所有的Key
        /// </summary>
        /// <param name="pLine">json串</param>
        public static string[] SimpleKey(string pLine)
        {
            JSONNode json = JSONNode.Parse(pLine);
            // The cast throws InvalidCastException when the root is not a JSON object, for example
            // when it is an array.
            JSONClass data = (JSONClass)json;
            string[] gdata = data.Keys();
            return gdata;
        }

        /// <summary>
        /// 解析pLine中对应的datatatao并以int型返回
        /// </summary>
        /// <param name="pLine">json串</param>
        public static int LindSimpleAsInt(string pLine, string data)
        {
            JSONNode json = JSONNode.Parse(pLine);
            JSONNode a = json[data];
            int gdata = json[data].AsInt;
            return gdata;
        }

        /// <summary>
        /// 解析Array中对应的字符串
        /// </summary>
        /// <param name="pLine">json串</param> 
        public static string NodeSimple(string pLine)
        {
            JSONNode json = JSONNode.Parse(pLine);
            // The cast throws if the "data" node is not a JSON array.
            JSONArray data = (JSONArray)json["data"];
            string gdata = data.ToString();
            return gdata;



        }

        /// <summary>
        /// 解析Nodetype中具体的Array字符串
        /// </summary>
        /// <param name="pLine">json串</param> 
        public static string[] NodeSimple(string pLine, string Array)
        {
            JSONNode json = JSONNode.Parse(pLine);
            JSONArray data = (JSONArray)json[Array];
            return ArraySimple(data.ToString());
            


        }

        /// <summary>
        /// 解析Array中对应的字符串
        /// </summary>
        /// <param name="pLine">json串</param> 
        public static string[] ArraySimple(string pLine)
        {
            JSONArray json = (JSONArray)JSONNode.Parse(pLine);
            int count = json.Count;
            string[] backStr = new string[count];
            for (int i = 0; i < count; i++)
            {
                // The implicit conversion gives each element's value rather than its JSON text,
                // unlike the ToString calls in the other helpers.
                backStr[i] = json[i];
            }
            return backStr;

        }

        public static Dictionary<string,string> DictionarySimple(string pLine,string[] array)
        {
            Dictionary<string,string> backDic = new Dictionary<string,string>();
            JSONNode json = JSONNode.Parse(pLine);
            int count = array.Length;
            for (int i = 0;i<count; i++)
            {
                string key = array[i];
                // Repeated keys are skipped, so ["coin","coin","exp"] yields two entries; Add
                // would otherwise throw on the second "coin".
                if (!backDic.ContainsKey(key))
                {
                    string value = json[array[i]].ToString();
                    backDic.Add(key,value);
                }

            }
            return backDic;

        }









    }

   

}
