/*
 * Data types for mail: a serializable read request, a uid with its mail ids, and one mail's award
 * list with a count.
 */
using Game.Sockets;
using System;
using System.Collections.Generic;
[Serializable]
public class MailRead : SerializeMode {
    public string mail_id;
    /// <summary>
    /// base.Set() runs before mail_id is assigned.
    /// </summary>
    public MailRead(string maidId) {
        base.Set();
        mail_id = maidId;
    }
}

public class MailInfoSet {
    public string uid;
    public List<string> mail_id;
}


public class MailSmg
{
    public string mMailId;
    public bool isReceive;
    public List< AwardType> arrAwardType;
    public class AwardType
    {
        public string type;
        public int idOrNum;
        public int id;
    }

    /// <summary>
    /// The list starts empty, so AwardCount is 0 until awards are added.
    /// </summary>
    public MailSmg()
    {
        arrAwardType = new List<AwardType>();
    }

    public int AwardCount
    {
        get
        {
            // If the list has been set to null, the count is 0.
            if (null == arrAwardType)
            {
                return 0;
            }
            return arrAwardType.Count;
        }

    }



}
