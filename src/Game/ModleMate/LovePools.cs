/*
 * Loads dialog-tree pools from pool.json once, sorts them into groups by pool id, and hands out
 * dialog trees drawn from those groups. initPools creates the single instance, whose constructor
 * loads the tree models and then runs LoadChatPool, so every lookup works on the data loaded at
 * that moment. Topic pools sit in a list searched by id, emotion and NPC hobby pools in
 * dictionaries keyed by id, hall trees in a map from condition value to tree id, and named special
 * pools in a map keyed by TalkPoolEnum. Most lookups end in GetLoveTree, which makes a weighted
 * random pick among a pool's entries and resolves the chosen tree id through the model store.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SimpleJSON;
using Game.Tool;


namespace Game.ModleMate
{
    public class LovePools
    {
        //npc话题池
        private Dictionary<string, ChatPool> NpcHobbyPools = new Dictionary<string, ChatPool>();
        //所有话题池
        private List<ChatPool> chatPools = new List<ChatPool>();
        //情感池
        private Dictionary<string, ChatPool> LPgemPools = new Dictionary<string, ChatPool>();
        //大厅池
        private Dictionary<string, string> LPmainPool = new Dictionary<string, string>();

        private ModleJson<DialogTreeModle> modle;//话题树模型
        public string id = string.Empty;
        /// <summary>
        /// Single instance created on demand by initPools.
        /// </summary>
        private static LovePools lovePool;
        //选择话题池
        private ChatPool[] indexTopic;
        //其他池
        private Dictionary<TalkPoolEnum, ChatPool> otherPool = new Dictionary<TalkPoolEnum, ChatPool>();
        private static Dictionary<string, int> kx;

        //构造器初始化话题池
        private LovePools()
        {
            modle = ModleJson<DialogTreeModle>.InitParty();
            // The three slots are filled by RangeTopic and returned by Topic; the array is reused,
            // so a later RangeTopic call overwrites what an earlier caller received.
            indexTopic = new ChatPool[3];
            LoadChatPool();
        }

        //选择三个话题池
        public ChatPool[] Topic()
        {
            return indexTopic;
        }

        //初始化话题池
        public static LovePools initPools()
        {
            // Creates the instance on the first call and returns the same one afterwards, so
            // pool.json is read only once.
            if (lovePool == null)
            {
                lovePool = new LovePools();
            }
            return lovePool;
        }

        //加载对话树
        public void LoadChatPool()
        {
            // The versioned path is tried first; both requests block the caller by spinning until
            // the download is done.
            string str = StreamTool.VersiomPathWWW("pool.json", "/AbundleCjson/JsonPools/");
            WWW www = new WWW(str);
            while (!www.isDone)
            {
            }
            // On an error, the first request is disposed and the file is read from the path
            // StreamingPathWWW returns; the second result is used without another error check.
            if (!string.IsNullOrEmpty(www.error))
            {
                www.Dispose();
                str = StreamTool.StreamingPathWWW() + "/AbundleCjson/JsonPools/pool.json";
                www = new WWW(str);
                while (!www.isDone)
                {
                }
            }
            string jstr = www.text;
            JSONNode pools = JSONNode.Parse(jstr);
            JSONArray poolArray = pools["Chat"] as JSONArray;
            int poolcount = poolArray.Count;
            for (int i = 0; i < poolcount; i++)
            {
                ChatPool chat = new ChatPool();
                JSONNode poolitem = poolArray[i];
                chat.PoolId = (string)poolitem["pool_id"];
                // int.Parse throws on a non-numeric pool_id, which stops the whole load.
                int nPoolId = int.Parse(chat.PoolId);
                chat.PoolText = (string)poolitem["pool_text"];
                JSONArray chatArray = poolitem["Tree"] as JSONArray;
                int chatListCount = chatArray.Count;
                if (chatListCount > 0)
                {
                    chat.ChatArray = new Chat[chatListCount];
                }
                // Weights are stored cumulatively: entries weighing 10, 30 and 60 get TopWeight
                // 10, 40 and 100, and totalWeight becomes 100, which GetLoveTree relies on.
                int TopWeight = 0;
                for (int j = 0; j < chatListCount; j++)
                {
                    JSONNode chatItem = chatArray[j];
                    string treeid = (string)chatItem["dialog_tree_id"];
                    int TypeDialog = chatItem["cond_jump_res_x"].AsInt;
                    // Pool 5000041 keeps no weighted entries; each of its trees goes into
                    // LPmainPool under its cond_jump_res_x text, or under "0" when that value
                    // reads as 0, and the first tree stored for a key wins.
                    if (nPoolId != 5000041)
                    {
                        Chat chats = new Chat();
                        chats.WordTreeId = treeid;
                        chats.WordWeight = chatItem["weight"].AsInt;
                        chats.WordJumpText = (string)chatItem["cond_jump_text"];
                        chats.WordJumpTarget = (string)chatItem["cond_jump_target"];
                        chats.WordJumpParam = (string)chatItem["cond_jump_param"];
                        chats.WordJumpX = TypeDialog;
                        chats.WordJumpY = chatItem["conf_jump_res_y"].AsInt;
                        TopWeight += chats.WordWeight;
                        chats.TopWeight = TopWeight;
                        chat.ChatArray[j] = chats;
                    }
                    else
                    {
                        string Key = (string)chatItem["cond_jump_res_x"];
                        if (TypeDialog == 0)
                        {
                            Key = "0";
                        }
                        if (!LPmainPool.ContainsKey(Key))
                        {
                            LPmainPool.Add(Key, treeid);
                        }
                    }
                }

                chat.totalWeight = TopWeight;

                // Pools 5000001–5000010 and 5000059 go into chatPools, the only list GetChatPool
                // searches; this test is separate from the chain below, so these ids also reach
                // the switch, where no case matches.
                if (nPoolId >= 5000001 && nPoolId <= 5000010 || nPoolId == 5000059)
                {
                    chatPools.Add(chat);
                }

                // Emotion and NPC hobby pools are keyed by id; Dictionary.Add throws on a repeated
                // id, and because this is outside the try, the load stops there.
                if (nPoolId >= 5000012 && nPoolId <= 5000021)
                {
                    LPgemPools.Add(chat.PoolId, chat);
                }
                else if (nPoolId >= 5000065 && nPoolId <= 5000214)
                {
                    NpcHobbyPools.Add(chat.PoolId, chat);
                }
                else
                {
                    // A repeated TalkPoolEnum key makes Add throw, and the empty catch swallows
                    // it, so the first pool loaded for each key is kept; ids with no case are not
                    // stored anywhere.
                    try
                    {
                        switch (nPoolId)
                        {
                            case 5000011:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEchat, chat);
                                    break;
                                }
                            case 5000022:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEdisincline, chat);
                                    break;
                                }
                            case 5000023:
                                {
                                    otherPool.Add(TalkPoolEnum.TPElove, chat);
                                    break;
                                }
                            case 5000024:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEforce, chat);
                                    break;
                                }
                            case 5000025:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEactive, chat);
                                    break;
                                }
                            case 5000026:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEFavor, chat);
                                    break;
                                }
                            case 5000045:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEDanceFore, chat);
                                    break;
                                }
                            case 5000046:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEDanceBack, chat);
                                    break;
                                }
                            case 5000050:
                                {
                                    otherPool.Add(TalkPoolEnum.TPENpcDialogGril, chat);
                                    break;
                                }
                            case 5000055:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEEnchant, chat);
                                    break;
                                }
                            case 5000056:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEEndTime, chat);
                                    break;
                                }
                            case 5000057:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEEndInful, chat);
                                    break;
                                }
                            case 5000058:
                                {
                                    otherPool.Add(TalkPoolEnum.TPEEndActive, chat);
                                    break;
                                }
                             //体力兑换推荐对话树池子
                            case 5000064:
                                {
                                    otherPool.Add(TalkPoolEnum.TPERecover, chat);
                                    break;
                                }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

        }

        //取话题对话树
        private ChatPool GetChatPool(string str)
        {
            // Linear search by id over chatPools only, so any id outside 5000001–5000010 and
            // 5000059 returns null.
            for (int i = 0, len = chatPools.Count; i < len; i++)
            {
                if (chatPools[i].PoolId == str)
                    return chatPools[i];
            }
            return null;
        }

        //取Npc 话题对话 树
        private ChatPool GetNpcHobbyPool(string hobby, DanceNPC npc)
        {
            string npcId = npc.NPCId;
            NpcModle pnpc = Singleton<NpcModleMgr>.Instance.GetNpcModle(npcId);
            // The hobby is matched against the NPC model's two hobbies, and the matching talk id
            // is looked up in NpcHobbyPools; the indexer throws KeyNotFoundException if that id
            // was not loaded, and a hobby matching neither returns null.
            if (pnpc.npc_hobby1 == hobby)
            {
                Debug.Log("读取的对话树ID：" + pnpc.npc_hobby1_talk);
                return NpcHobbyPools[pnpc.npc_hobby1_talk];
            }
            else if (pnpc.npc_hobby2 == hobby)
            {
                Debug.Log("读取的对话树ID：" + pnpc.npc_hobby2_talk);
                return NpcHobbyPools[pnpc.npc_hobby2_talk];
            }
            return null;
        }

        //选择大厅对话树
        public string MainDialog(string npcId, string danceType = Dance.rPartyType)
        {
            DialogTreeModle modle_ = null;
            string treeId = string.Empty;
            // Dances of type rBarsType take the tree id from the TPENpcDialogGril pool, using the
            // NPC id as a number (0 if it does not parse); other dance types use LPmainPool.
            if (danceType == Dance.rBarsType)
            {
                int BarGirlId = 0;
                int.TryParse(npcId, out BarGirlId);
                otherPool[TalkPoolEnum.TPENpcDialogGril].ChatPoolTrees(BarGirlId, out treeId, 3);
            }
            else
            {
                // An NPC with no hall entry of its own falls back to the tree stored under "0"; if
                // no "0" entry was loaded, the indexer throws.
                if (!LPmainPool.TryGetValue(npcId, out treeId))
                {
                    treeId = LPmainPool["0"];
                }
            }
            modle_ = modle.GetItemObject(treeId);
            // A missing tree returns an empty string; otherwise the text of the tree's first node
            // is returned.
            if (modle_ == null)
            {
                return string.Empty;
            }
            return modle_.trees_Dic[modle_.First_id].Word;
        }

        ///选择情感池
        private DialogTreeModle LPgemDic(string key)
        {
            // An unknown key gives null instead of throwing.
            if (LPgemPools.ContainsKey(key))
            {
                return GetLoveTree(LPgemPools[key]);
            }
            return null;
        }

        /// <summary>
        /// 选择对话树
        /// </summary>
        /// <param name="LPhooby">爱好对话树类型</param>
        /// <returns></returns>
        public DialogTreeModle LPgenTree(string LPhooby)
        {
            // Maps each of the ten topic ids 5000001–5000010 to one emotion pool in
            // 5000012–5000021; the order is not numeric (5000002 goes to 5000015), and any other
            // id returns null.
            switch (LPhooby)
            {
                //直率
                case "5000001":
                    {
                        return LPgemDic("5000012");
                    }
                //美丽
                case "5000002":
                    {
                        return LPgemDic("5000015");
                    }
                //清纯
                case "5000003":
                    {
                        return LPgemDic("5000013");
                    }
                //知性
                case "5000004":
                    {

                        return LPgemDic("5000014");
                    }
                //傲娇
                case "5000005":
                    {

                        return LPgemDic("5000016");
                    }
                //妩媚
                case "5000006":
                    {

                        return LPgemDic("5000018");
                    }
                //阳光
                case "5000007":
                    {
                        return LPgemDic("5000019");
                    }
                //可爱
                case "5000008":
                    {
                        return LPgemDic("5000020");
                    }
                //冷淡
                case "5000009":
                    {
                        return LPgemDic("5000017");
                    }
                //热情
                case "5000010":
                    {
                        return LPgemDic("5000021");
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// 其他池子
        /// </summary>
        /// <param name="pOther"></param>
        /// <returns></returns>
        public DialogTreeModle OtherPools(int pOther)
        {
            // Any int is cast to TalkPoolEnum without a range check; values with no loaded pool
            // return null.
            TalkPoolEnum pPools = (TalkPoolEnum)pOther;

            if (otherPool.ContainsKey(pPools))
            {
                return GetLoveTree(otherPool[pPools]);
            }
            return null;
        }

        /// <summary>
        ///  选择三个话题池 1个爱好话题 2个随机话题 
        /// </summary>
        /// <param name="npc"></param>
        /// <returns></returns>
        private ChatPool[] RangeTopic(NpcModle npc)
        {

            // All three slots are cleared first, because the free-slot search below fills the
            // first null slot.
            indexTopic[0] = null;
            indexTopic[1] = null;
            indexTopic[2] = null;
            //选择一个爱好话题
            int indexHobby = UnityEngine.Random.Range(0, 3);
            // The hobby pool goes into a random slot 0–2 and comes from hobby1 or hobby2 with
            // equal chance; GetChatPool gives null if that hobby id is not a topic pool.
            int index = UnityEngine.Random.Range(0, 2);
            if (index == 0)
            {
                indexTopic[indexHobby] = GetChatPool(npc.npc_hobby1);
            }
            else
            {
                indexTopic[indexHobby] = GetChatPool(npc.npc_hobby2);
            }
            //池子层数;
            int range = chatPools.Count - 1;
            string poolId;
            int j = 0;
            int lastIndex = 0;
            //选择2个随机话题;

            while (j < 2)
            {
                // Each random pick is redrawn until it differs from both hobbies, and on the
                // second round also from the first random pick, so the three slots hold distinct
                // pools when the hobbies are topic pools.
                int IndexPool = UnityEngine.Random.Range(0, range);
                poolId = chatPools[IndexPool].PoolId;
                if (j == 0)
                {
                    //第一次选取
                    while (poolId == npc.npc_hobby1 || poolId == npc.npc_hobby2)
                    {
                        IndexPool = UnityEngine.Random.Range(0, range);
                        poolId = chatPools[IndexPool].PoolId;
                    }
                }
                else
                {
                    //第二次选取，除第一次选取内容
                    while (poolId == npc.npc_hobby1 || poolId == npc.npc_hobby2 || poolId == indexTopic[lastIndex].PoolId)
                    {
                        IndexPool = UnityEngine.Random.Range(0, range);
                        poolId = chatPools[IndexPool].PoolId;
                    }
                }
                // lastIndex becomes the first free slot and receives the pick; with the hobby in
                // slot 1, the first random pool goes to slot 0 and the second to slot 2, and the
                // second round's comparison reads the first pick through the same variable.
                for (int i = 0; i < 3; i++)
                {
                    if (indexTopic[i] == null)
                    {
                        lastIndex = i;
                        break;
                    }
                }
                j++;
                indexTopic[lastIndex] = GetChatPool(poolId);
            }
            return indexTopic;
        }

        /// <summary>
        /// Returns the three pool ids in slot order, so the hobby id sits in whichever slot
        /// RangeTopic chose at random.
        /// </summary>
        public string[] TenSelectThree(DanceNPC npc)
        {
            NpcModle m = npc.PartyNpc;
            ChatPool[] ps = RangeTopic(m);
            string[] strs = new string[3];
            for (int i = 0; i < 3; i++)
            {
                strs[i] = ps[i].PoolId;
            }
            
            return strs;
        }

        //爱好话题池
        public DialogTreeModle HobbyChatTree(string hobby,DanceNPC npc)
        {
            DialogTreeModle daModle = null;
            Debug.Log(hobby);
            // A null NPC, or an NPC without a model, yields null.
            if (npc == null)
            {
                return daModle;
            }
            if (npc.PartyNpc == null)
            {
                return daModle;
            }
            // A hobby matching either of the NPC's own hobbies draws from that NPC's pool in
            // NpcHobbyPools; any other hobby falls back to the topic pools by id, with no NPC id
            // passed.
            Debug.Log("答对在该npc池子里选择");
            //答对Npc兴趣话题 选择该Npc 的话题池
            if (npc.PartyNpc.npc_hobby1 == hobby || npc.PartyNpc.npc_hobby2 == hobby)
            {
                 Debug.Log("获得NPC兴趣话题相对应的对话树");
                var hobbyNoPool = GetNpcHobbyPool(hobby, npc);
                 Debug.Log(" hobbyNoPool 获得NPC兴趣话题相对应的对话树");
                //选择Npc爱好话题池
                return GetLoveTree(hobbyNoPool);
            }
            return HobbyChatTree(hobby, (string)null);
        }

        //爱好话题池
        public DialogTreeModle HobbyChatTree(string hobby,string npcId = null)
        {
            ChatPool pool = GetChatPool(hobby);
            //如果回答话题是中元节，触发条件模式选择npc话题对话树
            if (pool != null && hobby == "5000059")
            {
                //启动条件对话树模式
                string tree = pool.ChatSpecialTress(npcId);
                return modle.GetItemObject(tree);
            }
            return GetLoveTree(pool);
        }
        //抗拒话题池
        public DialogTreeModle HobbyNoTree()
        {
            // The dictionary indexer throws KeyNotFoundException when the pool was not in
            // pool.json; GreetingsTree and HotTree behave the same way.
            var hobbyNoPool = otherPool[TalkPoolEnum.TPEdisincline];
            //选择抗拒话题池
            return GetLoveTree(hobbyNoPool);
        }

        //问候话题池
        public DialogTreeModle GreetingsTree()
        {
            var greetPool = otherPool[TalkPoolEnum.TPEchat];
            return GetLoveTree(greetPool);
        }

        //热情话题池
        public DialogTreeModle HotTree()
        {
            ChatPool hotPool = otherPool[TalkPoolEnum.TPElove];
            return GetLoveTree(hotPool);
        }

        //体力兑换推荐话题池
        public DialogTreeModle EnchantTree(int typeDailog)
        {
            ChatPool pool = null;
            // A typeDailog of 1 selects TPEEnchant and 2 selects TPERecover; any other value
            // returns null.
            if (typeDailog == 1)
            {
                pool = otherPool[TalkPoolEnum.TPEEnchant];
            }
            else if (typeDailog == 2)
            {
                pool = otherPool[TalkPoolEnum.TPERecover];
            }
            if (pool == null)
            {
                return null;
            }
            return GetLoveTree(pool);
        }

        //概率选择池
        public DialogTreeModle GetLoveTree(ChatPool pools)
        {
            // A missing or empty entry array returns null before any draw.
            Chat[] cheats = pools.ChatArray;
            if (cheats == null || cheats.Length == 0)
            {
                return null;
            }
            int i = 0;
            // range runs from 0 to totalWeight inclusive, and the first entry whose cumulative
            // TopWeight reaches it is chosen; with TopWeight 10, 40 and 100, a range of 25 picks
            // the second entry and 0 picks the first.
            int range = UnityEngine.Random.Range(0, pools.totalWeight + 1);
            for (int j = 0, len = cheats.Length; j < len; j++)
            {
                // An exception while reading one entry is swallowed, and the loop moves on to the
                // next entry.
                try
                {
                    if (cheats[j].TopWeight < range)
                    {
                        i++;
                    }
                    else if (cheats[j].TopWeight >= range)
                    {
                        DialogTreeModle dmodle = modle.GetItemObject(cheats[j].WordTreeId);
                        // If the chosen entry's tree id is missing from the model store, the draw
                        // ends with null instead of trying another entry.
                        if (dmodle == null)
                        {
                            return null;
                        }
                        return dmodle;
                    }
                }
                catch
                {
                }
            }
            // Null is also returned when no entry reaches range.
            return null;
        }

    }
}
