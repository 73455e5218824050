/*
 * Holds chat entries and picks a dialogue tree id from a pool. Chat is a plain record of a tree
 * id, a weight and several jump fields. ChatPool keeps an array of these entries and selects a
 * tree in one of two ways: by an exact WordJumpX match with a uniform random fallback, or by a
 * weighted random draw among the entries whose WordJumpX equals a parsed number. Both selectors
 * read ChatArray, so it must be assigned first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.ModleMate
{
    public class Chat : Modle
    {
        //对话审树ID
        private string wordTreeId;
        //对话权重
        private int wordWeight;

        private string wordJumpText;

        private string wordJumpTarget;

        private string wordJumpParam;

        /// <summary>
        /// wordJumpX is the key that both ChatPool selectors match against.
        /// </summary>
        private int wordJumpX;

        private int wordJumpY;
        private int topWeight;

        public Chat()
            : base()
        {
        }
        //下一次的权重
        public int TopWeight
        {
            get { return topWeight; }
            set { topWeight = value; }
        }
        public string WordTreeId
        {
            get
            {
                return wordTreeId;
            }
            set
            {
                wordTreeId = value;
            }
        }
        public int WordWeight
        {
            get
            {
                return wordWeight;
            }
            set
            {
                wordWeight = value;
            }
        }
        public string WordJumpText
        {
            get
            {
                return wordJumpText;
            }
            set
            {
                wordJumpText = value;
            }
        }
        public string WordJumpTarget
        {
            get
            {
                return wordJumpTarget;
            }
            set
            {
                wordJumpTarget = value;
            }
        }
        public string WordJumpParam
        {
            get
            {
                return wordJumpParam;
            }
            set
            {
                wordJumpParam = value;
            }
        }
        public int WordJumpX
        {
            get
            {
                return wordJumpX;
            }
            set
            {
                wordJumpX = value;
            }
        }
        public int WordJumpY
        {
            get
            {
                return wordJumpY;
            }
            set
            {
                wordJumpY = value;
            }
        }
    }

    public class ChatPool
    {
        //对话池ID
        private string poolId;
        //战术
        private string poolText;

        /// <summary>
        /// ChatSpecialTress does not update this public field; it sums weights into a local
        /// variable of the same name.
        /// </summary>
        public int totalWeight;

        private Chat[] chatArray;
        public ChatPool()
            : base()
        {
        }
        //对话池ID
        public string PoolId
        {
            get
            {
                return poolId;
            }
            set
            {
                poolId = value;
            }
        }
        //战术
        public string PoolText
        {
            get
            {
                return poolText;
            }
            set
            {
                poolText = value;
            }
        }
        public Chat[] ChatArray
        {
            get
            {
                return chatArray;
            }
            set
            {
                chatArray = value;
            }
        }
        //通过位置查找对话树
        public void ChatPoolTrees(int resX, out string treeId, int random = 0)
        {
            // The scan never stops early, so when several entries share resX, the last match wins.
            int chatCount = ChatArray.Length;
            treeId = string.Empty;
            for (int i = 0; i < chatCount; i++)
            {
                if (resX == ChatArray[i].WordJumpX)
                {
                    treeId = ChatArray[i].WordTreeId;
                }
            }
            // When nothing matches, an index is drawn uniformly from 0 to random - 1. With the
            // default random of 0, Range(0, 0) returns 0 and the first entry is used. random must
            // not exceed ChatArray.Length.
            if (string.IsNullOrEmpty(treeId))
            {
                int randomTree = Random.Range(0, random);
                treeId = ChatArray[randomTree].WordTreeId;
            }
        }

        public string ChatSpecialTress(string mId)
        {
            int typeId = 0;
            string treeId = string.Empty;
            // A non-numeric mId returns an empty string without scanning.
            if (!int.TryParse(mId, out typeId))
            {
                return treeId;
            }
            int chatCount = ChatArray.Length;
            List<int> typeList = new List<int>();
            List<int> randomList = new List<int>();
            int totalWeight = 0;
            // typeList stores the indices of matching entries and randomList their running weight
            // totals, so randomList never decreases.
            for (int i = 0; i < chatCount; i++)
            {
                Debug.Log(ChatArray[i].WordJumpX);
                if (typeId == ChatArray[i].WordJumpX)
                {
                    typeList.Add(i);
                    totalWeight += ChatArray[i].WordWeight;
                    randomList.Add(totalWeight);
                }
            }
            // Draws from 0 to totalWeight - 1 and takes the first running total above the draw.
            // For weights 3 and 1 the totals are 3 and 4: draws 0..2 pick the first entry and draw
            // 3 picks the second. Entries with zero weight are never picked. With no matches the
            // total is 0, the loop tests nothing and an empty id is returned.
            int random = Random.Range(0, totalWeight);
            for (int i = 0; i < randomList.Count; i++)
            {
                if (random < randomList[i])
                {
                    treeId = ChatArray[typeList[i]].WordTreeId;
                    break;
                }
            }
            return treeId;
        }
    }
}
