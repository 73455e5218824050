/*
 * Static helpers that turn game data into display text and ids, mostly through
 * Singleton<Language>.Instance.Get with fixed string keys. Dialogue goes through WordsSplit, which
 * first swaps the player's nickname in. For lines that start with firstChar, it then collects each
 * {token} and asks Set_NpcWord for the replacement. Several mappings come in pairs that must
 * change together: Set_Hobby with MateHobbyType and MateType, NatureTool with NatureStringToEnum
 * and NpcAttribute1Tool, TagToolLa_ID with TagValueTool, and TypeParse with GetClothesType.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using Game.Sockets;
using System;

namespace Game.Tool
{
    public static class FontTool
    {
        private const string Json_str1 = "\"";
        private const string Json_str2 = ":";
        public const string Json_str3 = ",";

        /// <summary>
        /// Marker that must be the first char of a dialogue line for WordsSplit to expand {token}
        /// placeholders; WordsSplit drops it from the returned text.
        /// </summary>
        public const Char firstChar = '@';
        static Dictionary<string, int> qw;
        static Dictionary<string, int> qx;
        static Dictionary<string, int> qy;
        static Dictionary<string, int> qz;
        static Dictionary<string, int> ra;
        static Dictionary<string, int> rb;
        static Dictionary<string, int> rc;
        static Dictionary<string, int> rd;
        static Dictionary<string, int> re;
        public static Sprite SpriteTool(string _path,string str)
        {
            // The Resources path is plain concatenation of the two arguments with no separator
            // added. The as-cast yields null when nothing loads or the asset is not a Sprite.
            Sprite sprite = Resources.Load(_path+str, typeof(Sprite)) as Sprite;
            return sprite;
        }
        public static string Set_NpcWord(StringBuilder _word,NpcModle m_Npc)
        {
            // The token arrives whole, braces included, as WordsSplit builds it, and is matched by
            // exact, case-sensitive text.
            string s_word = _word.ToString();
            NpcModle npc=m_Npc;
            try
            {
                switch (s_word)
                {
                    case "{name1}":
                        return npc.npc_firstname;
                    case "{name2}":
                        return npc.npc_familyname;
                    case "{name3}":
                            // The nickname field goes through NpcFactionTool, so it must hold a
                            // number; other text yields an empty string.
                            return NpcFactionTool(npc.npc_nickname);
                    case "{me}":
                        return npc.npc_selfname;
                    case "{title}":
                        return npc.npc_title;
                    case "{sir}":
                        // The gendered tokens pick between two language keys by comparing npc_sex
                        // with the literal "男". Any other value, null included, takes the second
                        // key.
                        if (npc.npc_sex == "男")
                        {
                            return Singleton<Language>.Instance.Get("21402");
                        }
                        else
                        {
                            return Singleton<Language>.Instance.Get("21403");
                        }
                    case "{lord}":
                        if (npc.npc_sex == "男")
                        {
                            return Singleton<Language>.Instance.Get("21404");
                        }
                        else
                        {
                            return Singleton<Language>.Instance.Get("21405");
                        }
                    case "{he}":
                        if (npc.npc_sex == "男")
                        {
                            return Singleton<Language>.Instance.Get("21406");
                        }
                        else
                        {
                            return Singleton<Language>.Instance.Get("21407");
                        }
                    case "{shock}":
                        // Returns the sentinel "shock". WordsSplit turns it into an empty string
                        // and sets isShock to true instead of printing it.
                        return "shock";

                    // An empty pair of braces maps to itself.
                    case "{}":
						return "{}";

					// Unknown tokens come back unchanged, so the Replace in WordsSplit leaves them
					// in the text as written.
					default:
			            return s_word;
                }
            }
            catch (Exception)
            {

				// Any exception comes back as the unchanged token, such as the
				// NullReferenceException from reading a field of a null NPC.
				return s_word;
            }
        }
		public static int tryParse(this string s)
		{
			// Returns 0 when the text is null, empty or not a whole int, because TryParse leaves 0
			// in result on failure. "12" gives 12 and "12a" gives 0, so a real 0 and a failure
			// look the same.
			int result = 0;
			Int32.TryParse (s, out result);
			return result;
		}

        public static float tryFloatParse(string s)
        {
            // Same 0-on-failure rule for floats. Parsing follows the current culture, so "1.5" can
            // fail where the decimal separator is a comma.
            float result = 0;
            float.TryParse(s, out result);
            return result;
        }
        public static string UserPass(string s_value)
        {
            StringBuilder _sb = new StringBuilder();

            // Decrypts through UEncrypt, then copies every char except NUL ('\0'), so the result
            // holds no zero chars.
            s_value = UEncrypt.Decrypt(s_value);

            for (int i = 0; i < s_value.Length; i++)
            {
                if (s_value[i] != 0) _sb.Append(s_value[i]);
            }

            return _sb.ToString();
        }


        //------------------------- 对话框脚本
        public static string WordsSplit(string str, NpcModle NPC, out bool isShock)
        {
            // An out parameter must be set on every path. It turns true only when a {shock} token
            // is met.
            isShock = false;
            if (str == null)
            {
                // Null in gives null out, before any player data is read.
                return null;
            }
            StringBuilder words = new StringBuilder();
            StringBuilder sb_temp = new StringBuilder();
            bool isFirechar = false;

            // When playerName is true, each of three fixed spellings of one name is replaced by
            // the player's Nick before tokens are handled.
            if (UserPlayer.Instance.playerName)
            {

                str = str.Replace("玛格达", UserPlayer.Instance.Nick).Replace("Magda", UserPlayer.Instance.Nick).Replace("마그다", UserPlayer.Instance.Nick);
            }
            // end_str starts as a copy of str and gets the same nickname replacement. It is what
            // gets indexed and copied into words.
            string end_str = str;
            if (UserPlayer.Instance.playerName)
            {

                end_str = end_str.Replace("玛格达", UserPlayer.Instance.Nick).Replace("Magda", UserPlayer.Instance.Nick).Replace("마그다", UserPlayer.Instance.Nick);
            }

            if (str != null)
            {
                // Lines without a leading firstChar, and the empty string, are returned after
                // nickname replacement only, with their braces untouched.
                if (str.Length > 0 && str[0] == firstChar)
                {
                    words.Append(end_str);
                    // words drops the marker, so its indices run one behind end_str. Tokens are
                    // later replaced by searching words for their text, not by position, so the
                    // offset does not matter.
                    words.Remove(0, 1);
                    int m_len = end_str.Length;
                    Debug.Log(m_len);
                    // Starts at 1 to skip the marker. Trace of "@Hi {name1}!": at '{' a token
                    // starts and takes the next char, chars are added up to '}', then "{name1}" is
                    // replaced by npc_firstname. The result is "Hi Ann!" when that field is "Ann".
                    for (int i = 1; i < m_len; i++)
                    {
                        if (end_str[i] == '}' && isFirechar)
                        {
                            // The index steps past the closing brace first, so when the next char
                            // is '{' the check below opens the next token in the same pass, as in
                            // "{he}{me}".
                            i++;

                            isFirechar = false;

                            sb_temp.Append("}");
                            string s = Set_NpcWord(sb_temp, NPC);

                            // The sentinel is swapped for an empty string, so the token vanishes
                            // from the text and only the flag records it.
                            if(s == "shock")
                            {
                                s = string.Empty;
                                isShock = true;
                            }

                            // StringBuilder.Replace swaps every copy of the token in words. A
                            // repeated placeholder is therefore resolved the first time it closes,
                            // and later passes over the same token find nothing left to replace.
                            words.Replace(sb_temp.ToString(), s);
                            sb_temp.Remove(0, sb_temp.Length);
                        }

                        if (i < m_len)
                        {
                            if (i < m_len && end_str[i] == '{')
                            {
                                // Opening a token drops any partial one and stores '{'. It then
                                // steps past the brace, so the first char inside is added below in
                                // the same pass.
                                sb_temp.Remove(0, sb_temp.Length);
                                sb_temp.Append("{");
                                i++;
                                isFirechar = true;
                            }
                        }
                        // While a token is open, the current char joins it. The length check
                        // covers the passes where i was moved to the end of the text.
                        if (isFirechar && str.Length > i)
                        {
                            sb_temp.Append(str[i]);
                        }
                    }
                }
                else
                {
                    return end_str;
                }
            }

            // Only lines that started with the marker reach here, returned without the marker and
            // with their tokens resolved.
            return words.ToString();
        }
        public static string Set_Hobby(string str)
        {
            // Maps the ten short hobby codes to ids 5000001 to 5000010 in fixed order. Unknown or
            // null text gives "0", which MateHobbyType turns into an empty string.
            switch (str)
            {
                case "art":
                    return "5000001";
                case "poi":
                    return "5000002";
                case "biz":
                    return "5000003";
                case "army":
                    return "5000004";
                case "god":
                    return "5000005";
                case "com":
                    return "5000006";
                case "ent":
                    return "5000007";
                case "pro":
                    return "5000008";
                case "fas":
                    return "5000009";
                case "adv":
                    return "5000010";
                default:
                    return "0";
            }
        }
        public static string MateHobbyType(string id)
        {
            // For each of the ten codes, MateHobbyType(Set_Hobby(code)) equals MateType(code). For
            // example, "fas" gives 5000009 and then key 20104, the same key GetSuitTypeChina uses
            // for "vogue".
            switch (id)
            {
                case "5000001":
                    return Singleton<Language>.Instance.Get("21361");
                case "5000002":
                    return Singleton<Language>.Instance.Get("21362");
                case "5000003":
                    return Singleton<Language>.Instance.Get("21363");
                case "5000004":
                    return Singleton<Language>.Instance.Get("21364");
                case "5000005":
                    return Singleton<Language>.Instance.Get("21365");
                case "5000006":
                    return Singleton<Language>.Instance.Get("21366");
                case "5000007":
                    return Singleton<Language>.Instance.Get("21367");
                case "5000008":
                    return Singleton<Language>.Instance.Get("21368");
                case "5000009":
                    return Singleton<Language>.Instance.Get("20104");
                case "5000010":
                    return Singleton<Language>.Instance.Get("21369");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 改变后台的Smg中字段
        /// 并对":null"、":\"null\"",":null"的情况进行统一
        /// </summary>
        /// <param name="smg">后台传过来的Smg</param>
        /// <returns></returns>
        public static string ChangeSmgTool(string smg)
        {
            // Plain text replacement over the whole message: {"a":null,"b":"null","c": null}
            // becomes {"a":-1,"b":-1,"c":-1}. Matches are not limited to values, so the same
            // sequences inside string content are rewritten too.
            StringBuilder sb = new StringBuilder(smg);
            sb.Replace(":null", ":-1");
            sb.Replace(":\"null\"", ":-1");
            sb.Replace(": null", ":-1");
            return sb.ToString();
        }
        /// <summary>
        /// NPC的阵营数据转换
        /// </summary>
        /// <returns></returns>
        public static string NpcFactionTool(string pFaction)
        {
            // Numeric text is offset by 20118 to form a language key, so "3" gives key 20121. Null
            // or non-numeric text gives an empty string.
            int tmep = 0;
            if (int.TryParse(pFaction, out tmep))
            {
                tmep += 20118;
                return Singleton<Language>.Instance.Get(tmep.ToString());
            }
            return string.Empty;
        }
        /// <summary>
        /// 获得 FAS的类型
        /// </summary>
        /// <param name="english"></param>
        /// <returns></returns>
        public static string GetSuitTypeChina(string english)
        {
            // Five suit style names map to keys 20104 to 20108; any other text gives an empty
            // string.
            switch (english)
            {
                case "vogue":
                    return Singleton<Language>.Instance.Get("20104");
                case "fantasy":
                    return Singleton<Language>.Instance.Get("20105");
                case "loretta":
                    return Singleton<Language>.Instance.Get("20106");
                case "classical":
                    return Singleton<Language>.Instance.Get("20107");
                case "uniform":
                    return Singleton<Language>.Instance.Get("20108");
                default:
                    return string.Empty;
            }
        }
        public static string NpcAttribute1Tool(this NatureEnum e_nature)
        {
            // Extension on NatureEnum using the same keys, 20109 to 20118, as NatureTool. CENnull
            // and any unlisted value give an empty string.
            switch (e_nature)
            {
                case NatureEnum.cNEsexy:
                    return Singleton<Language>.Instance.Get("20109");
                case NatureEnum.cNEpure:
                    return Singleton<Language>.Instance.Get("20110");
                case NatureEnum.cNElively:
                    return Singleton<Language>.Instance.Get("20111");
                case NatureEnum.cNEgrace:
                    return Singleton<Language>.Instance.Get("20112");
                case NatureEnum.cNEgorgeous:
                    return Singleton<Language>.Instance.Get("20113");
                case NatureEnum.cNEsimple:
                    return Singleton<Language>.Instance.Get("20114");
                case NatureEnum.cNEmature:
                    return Singleton<Language>.Instance.Get("20115");
                case NatureEnum.cNElovely:
                    return Singleton<Language>.Instance.Get("20116");
                case NatureEnum.cNEwarm:
                    return Singleton<Language>.Instance.Get("20117");
                case NatureEnum.cNEcool:
                    return Singleton<Language>.Instance.Get("20118");
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// 性质的转化
        /// </summary>
        /// <returns></returns>
        public static string NatureTool(string e_nature)
        {
            // String form of the nature lookup. Its ten names and order match NatureStringToEnum,
            // so both lists must change together.
            switch (e_nature)
            {
                case "sexy":
                    return Singleton<Language>.Instance.Get("20109");
                case "pure":
                    return Singleton<Language>.Instance.Get("20110");
                case "lively":
                    return Singleton<Language>.Instance.Get("20111");
                case "grace":
                    return Singleton<Language>.Instance.Get("20112");
                case "gorgeous":
                    return Singleton<Language>.Instance.Get("20113");
                case "simple":
                    return Singleton<Language>.Instance.Get("20114");
                case "mature":
                    return Singleton<Language>.Instance.Get("20115");
                case "lovely":
                    return Singleton<Language>.Instance.Get("20116");
                case "warm":
                    return Singleton<Language>.Instance.Get("20117");
                case "cool":
                    return Singleton<Language>.Instance.Get("20118");
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// 将性质从数据库字符转为NatureEnum枚举
        /// </summary>
        /// <returns></returns>
        public static NatureEnum NatureStringToEnum(string e_nature)
        {
            // Unknown, null or differently cased text maps to CENnull, which NpcAttribute1Tool
            // turns into an empty string.
            switch (e_nature)
            {
                case "sexy":
                    return NatureEnum.cNEsexy;
                case "pure":
                    return NatureEnum.cNEpure;
                case "lively":
                    return NatureEnum.cNElively;
                case "grace":
                    return NatureEnum.cNEgrace;
                case "gorgeous":
                    return NatureEnum.cNEgorgeous;
                case "simple":
                    return NatureEnum.cNEsimple;
                case "mature":
                    return NatureEnum.cNEmature;
                case "lovely":
                    return NatureEnum.cNElovely;
                case "warm":
                    return NatureEnum.cNEwarm;
                case "cool":
                    return NatureEnum.cNEcool;
                default:
                    return NatureEnum.CENnull;
            }
        }
        public static string TagToolLa_ID(string str)
        {
            // Unmatched names leave m_num at 0, so the result is "0". Matching is case-sensitive:
            // "Tights" works, but "tights" gives "0".
            int m_num = 0;
            switch (str)
            {
                case "gold":
                    m_num = 20160;
                    break;
                case "white":
                    m_num = 20161;
                    break;
                case "black":
                    m_num = 20162;
                    break;
                case "pink":
                    m_num = 20163;
                    break;
                case "purple":
                    m_num = 20164;
                    break;
                case "red":
                    m_num = 20165;
                    break;
                case "green":
                    m_num = 20166;
                    break;
                case "silver":
                    m_num = 20167;
                    break;
                case "yellow":
                    m_num = 20168;
                    break;
                case "blue":
                    m_num = 20169;
                    break;
                case "fur":
                    m_num = 20170;
                    break;
                case "leather":
                    m_num = 20171;
                    break;
                case "transparent":
                    m_num = 20172;
                    break;
                case "velvet":
                    m_num = 20173;
                    break;
                case "silk":
                    m_num = 20174;
                    break;
                case "cotton":
                    m_num = 20175;
                    break;
                case "weave":
                    m_num = 20176;
                    break;
                case "wool":
                    m_num = 20177;
                    break;
                case "maillot":
                    m_num = 20178;
                    break;
                case "Tights":
                    m_num = 20179;
                    break;
                case "big":
                    m_num = 20180;
                    break;
                case "long":
                    m_num = 20181;
                    break;
                case "shoulder":
                    m_num = 20182;
                    break;
                case "offshoulder":
                    m_num = 20183;
                    break;
                case "flowers":
                    m_num = 20184;
                    break;
                case "lace":
                    m_num = 20185;
                    break;
                case "metal":
                    m_num = 20186;
                    break;
                case "embroidery":
                    m_num = 20187;
                    break;
                case "hollow":
                    m_num = 20188;
                    break;
                case "ribbon":
                    m_num = 20189;
                    break;
                case "flounce":
                    m_num = 20190;
                    break;
                case "gem":
                    m_num = 20191;
                    break;
                case "3d":
                    m_num = 20192;
                    break;
                case "classical":
                    m_num = 20193;
                    break;
                case "china":
                    m_num = 20194;
                    break;
                case "japan":
                    m_num = 20195;
                    break;
                case "nature":
                    m_num = 20196;
                    break;
                case "stript":
                    m_num = 20197;
                    break;
                case "pure":
                    m_num = 20198;
                    break;
                case "colorful":
                    m_num = 20199;
                    break;
                case "contrast":
                    m_num = 20200;
                    break;
                case "brown":
                    m_num = 20201;
                    break;
                case "mage":
                    m_num = 20202;
                    break;
                case "lolita":
                    m_num = 20203;
                    break;
                case "battle":
                    m_num = 20204;
                    break;
                case "daylife":
                    m_num = 20205;
                    break;
                case "modern":
                    m_num = 20206;
                    break;
                case "royal":
                    m_num = 20207;
                    break;
                case "religion":
                    m_num = 20208;
                    break;
                case "dress":
                    m_num = 20209;
                    break;
                case "maid":
                    m_num = 20210;
                    break;
                case "elf":
                    m_num = 20211;
                    break;
                case "gipsy":
                    m_num = 20212;
                    break;
                case "mask":
                    m_num = 20213;
                    break;
                case "wing":
                    m_num = 20214;
                    break;
                case "snake":
                    m_num = 20215;
                    break;
                case "perfume":
                    m_num = 20247;
                    break;
                case "music":
                    m_num = 20250;
                    break;
                case "machine":
                    m_num = 60013;
                    break;
                case "plant":
                    m_num = 60014;
                    break;
                case "sea":
                    m_num = 60015;
                    break;
                default:
                    break;
            }
            // Returned as text so it can go straight to Language.Get or TagValueTool. "lace" gives
            // "20185", and TagValueTool("20185") gives "lace" back.
            return m_num.ToString();

        }
        public static string TagTool(string pTheme)
        {
            // Unknown tags reach Language.Get with key "0"; what that returns depends on the
            // language table.
            return Singleton<Language>.Instance.Get(TagToolLa_ID(pTheme));
        }
        /// <summary>
        /// 将标签ID转为English
        /// </summary>
        /// <returns></returns>
        public static string TagValueTool(string pTheme)
        {
            // Reverses TagToolLa_ID for every key that method produces. It also accepts 60208 to
            // 60212, which have no name in TagToolLa_ID. Any other id gives an empty string.
            switch (pTheme)
            {
                case "20160":
                    return "gold";
                case "20161":
                    return "white";
                case "20162":
                    return "black";
                case "20163":
                    return "pink";
                case "20164":
                    return "purple";
                case "20165":
                    return "red";
                case "20166":
                    return "green";
                case "20167":
                    return "silver";
                case "20168":
                    return "yellow";
                case "20169":
                    return "blue";
                case "20170":
                    return "fur";
                case "20171":
                    return "leather";
                case "20172":
                    return "transparent";
                case "20173":
                    return "velvet";
                case "20174":
                    return "silk";
                case "20175":
                    return "cotton";
                case "20176":
                    return "weave";
                case "20177":
                    return "wool";
                case "20178":
                    return "maillot";
                case "20179":
                    return "Tights";
                case "20180":
                    return "big";
                case "20181":
                    return "long";
                case "20182":
                    return "shoulder";
                case "20183":
                    return "offshoulder";
                case "20184":
                    return "flowers";
                case "20185":
                    return "lace";
                case "20186":
                    return "metal";
                case "20187":
                    return "embroidery";
                case "20188":
                    return "hollow";
                case "20189":
                    return "ribbon";
                case "20190":
                    return "flounce";
                case "20191":
                    return "gem";
                case "20192":
                    return "3d";
                case "20193":
                    return "classical";
                case "20194":
                    return "china";
                case "20195":
                    return "japan";
                case "20196":
                    return "nature";
                case "20197":
                    return "stript";
                case "20198":
                    return "pure";
                case "20199":
                    return "colorful";
                case "20200":
                    return "contrast";
                case "20201":
                    return "brown";
                case "20202":
                    return "mage";
                case "20203":
                    return "lolita";
                case "20204":
                    return "battle";
                case "20205":
                    return "daylife";
                case "20206":
                    return "modern";
                case "20207":
                    return "royal";
                case "20208":
                    return "religion";
                case "20209":
                    return "dress";
                case "20210":
                    return "maid";
                case "20211":
                    return "elf";
                case "20212":
                    return "gipsy";
                case "20213":
                    return "mask";
                case "20214":
                    return "wing";
                case "20215":
                    return "snake";
                case "20247":
                    return "perfume";
                case "20250":
                    return "music";
                case "60013":
                    return "machine";
                case "60014":
                    return "plant";
                case "60015":
                    return "sea";
                case "60208":
                    return "bird";
                case "60209":
                    return "sin";
                case "60210":
                    return "food";
                case "60211":
                    return "circus";
                case "60212":
                    return "dark";
                default:
                    return string.Empty;
            }
        }

        public static int TypeParse(string value)
        {
            // Maps equipment slot names to slot numbers. "trousers" and "trousers1" share 6, and
            // an unknown or null name gives 100, which GetClothesType maps to 0.
            switch (value)
            {
                case "front":
                    return 25;
                case "perfume":
                    return 27;
                case "hat":
                    return 9;
                case "mask":
                    return 10;
                case "hairpin":
                    return 11;
                case "earrings":
                    return 12;
                case "hair":
                    return 1;
                case "scarf":
                    return 13;
                case "glass":
                    return 22;
                case "tattoo":
                    return 24;
                case "face":
                    return 2;
                case "coat":
                    return 4;
                case "leftglove":
                    return 15;
                case "rightglove":
                    return 16;
                case "bothhand":
                    return 17;
                case "necklace":
                    return 14;
                case "belt":
                    return 21;
                case "dress":
                    return 3;
                case "shirt":
                    return 5;
                case "trousers1":
                    return 6;
                case "trousers":
                    return 6;
                case "trousers2":
                    return 31;
                case "ass":
                    return 30;
                case "shoes":
                    return 8;
                case "socks":
                    return 7;
                case "skin":
                    return 28;
                case "lefthold":
                    return 18;
                case "righthold":
                    return 19;
                case "bothhold":
                    return 20;
                case "back":
                    return 29;
                case "background":
                    return 26;
                case "bag":
                    return 23;
                case "bra":
                    return 32;
                case "underpants":
                    return 33;
                case "underdress":
                    return 34;
                case "partner":
                    return 35;
                case "pet_front":
                    return 36;
                case "pet_back":
                    return 37;
                case "furnishing_front":
                    return 38;
                case "furnishing_back":
                    return 39;
                                           
                default:
                    return 100;
            }
        }

        public static int GetClothesType(int type)
        {
            // Folds slot numbers into groups. 1 to 8, 12, 21, 26, 27, 35 to 37 and 110 keep their
            // value. 9 to 11, 22 and 24 give 104; 13 and 14 give 102; 15 to 17 give 103; 18 to 20
            // give 105. 23, 25, 28 to 30, 38 and 39 give 106; 31 gives 6; 32 to 34 give 107.
            // Anything else gives 0.
            switch (type)
            {
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 3;
                case 4:
                    return 4;
                case 5:
                    return 5;
                case 6:
                    return 6;
                case 7:
                    return 7;
                case 8:
                    return 8;
                case 9:
                    return 104;
                case 10:
                    return 104;
                case 11:
                    return 104;
                case 12:
                    return 12;
                case 13:
                    return 102;
                case 14:
                    return 102;
                case 15:
                    return 103;
                case 16:
                    return 103;
                case 17:
                    return 103;
                case 18:
                    return 105;
                case 19:
                    return 105;
                case 20:
                    return 105;
                case 21:
                    return 21;
                case 22:
                    return 104;
                case 23:
                    return 106;
                case 24:
                    return 104;
                case 25:
                    return 106;
                case 26:
                    return 26;
                case 27:
                    return 27;
                case 28:
                    return 106;
                case 29:
                    return 106;
                case 30:
                    return 106;
                // TypeParse("trousers2") is 31, which lands in group 6 alongside plain trousers.
                case 31:
                    return 6;
                case 32:
                    return 107;
                case 33:
                    return 107;
                case 34:
                    return 107;
                case 35:
                    return 35;
                case 36:
                    return 36;
                case 37:
                    return 37;
                case 38:
                    return 106;
                case 39:
                    return 106;
                case 110:
                    return 110;

                default:
                    return 0;
            }
        }                   


        public static string MateType(string id)
        {
            // Takes the same short codes as Set_Hobby but returns the display text directly, with
            // the same keys MateHobbyType uses.
            switch (id)
            {
                case "art":
                    return Singleton<Language>.Instance.Get("21361");
                case "poi":
                    return Singleton<Language>.Instance.Get("21362");
                case "biz":
                    return Singleton<Language>.Instance.Get("21363");
                case "army":
                    return Singleton<Language>.Instance.Get("21364");
                case "god":
                    return Singleton<Language>.Instance.Get("21365");
                case "com":
                    return Singleton<Language>.Instance.Get("21366");
                case "ent":
                    return Singleton<Language>.Instance.Get("21367");
                case "pro":
                    return Singleton<Language>.Instance.Get("21368");
                case "fas":
                    return Singleton<Language>.Instance.Get("20104");
                case "adv":
                    return Singleton<Language>.Instance.Get("21369");
                default:
                    return string.Empty;
            }
        }

        public static string MateRare(int id)
        {
            // Rarity levels 1 to 4 and 99 map to keys 21408 to 21412; 0 and any other level give
            // an empty string.
            switch (id)
            {
                case 1:
                    return Singleton<Language>.Instance.Get("21408");
                case 2:
                    return Singleton<Language>.Instance.Get("21409");
                case 3:
                    return Singleton<Language>.Instance.Get("21410");
                case 4:
                    return Singleton<Language>.Instance.Get("21411");
                case 99:
                    return Singleton<Language>.Instance.Get("21412");
                default:
                    return string.Empty;
            }
        }
    }
}
