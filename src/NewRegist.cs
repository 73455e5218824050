/*
 * Drives a login and registration panel. It reads sibling InputFields by their position, then
 * checks the account and password against length and character rules. When the checks pass, it
 * stores the encoded account, the encoded password and the save time in PlayerPrefs, then passes
 * the values to HttpClientLoginer or HttpClientRegister. When a check fails, it spawns a
 * "Prefab/NetErrorInfomation" prompt under the grandparent, fills it with text from
 * Language.Instance and destroys it after two seconds. On the object named "Login", Awake refills
 * the first two boxes if the saved time is within seven days.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Game.Sockets;
using Game.Tool;

public class NewRegist : MonoBehaviour
{

    /// <summary>
    /// These are assigned in the Inspector; GoToRegistFrame and GoToLoginFrame switch them so only
    /// one is active at a time.
    /// </summary>
    public GameObject LoginFrame;
    public GameObject RegistFrame;
    /// <summary>
    /// Holds the most recently spawned error prompt; each prompt is destroyed two seconds after it
    /// is created.
    /// </summary>
    private GameObject mErrorPromt;

    /// <summary>
    /// The box getters find InputFields by sibling index under the parent, so reordering the
    /// children in the hierarchy changes which box each getter reads; Awake writes to the same
    /// indexes 0 and 1.
    /// </summary>
    public string GetFirstBox()
    {
        return transform.parent.GetChild(0).GetComponent<InputField>().text;
    }
    public string GetSecondBox()
    {
        return transform.parent.GetChild(1).GetComponent<InputField>().text;
    }
    public string GetThirdBox()
    {
        return transform.parent.GetChild(2).GetComponent<InputField>().text;
    }
    /// <summary>
    /// Reads sibling 5, not 3; Regist requires this box to hold text before it sends anything.
    /// </summary>
    public string GetForthBox()
    {
        return transform.parent.GetChild(5).GetComponent<InputField>().text;
    }

    /// <summary>
    /// 进入注册
    /// </summary>
    public void GoToRegistFrame()
    {
        LoginFrame.gameObject.SetActive(false);
        RegistFrame.gameObject.SetActive(true);
    }
    /// <summary>
    /// 进入登陆
    /// </summary>
    public void GoToLoginFrame()
    {
        LoginFrame.gameObject.SetActive(true);
        RegistFrame.gameObject.SetActive(false);

    }
    /// <summary>
    /// 记录编码后的账号和密码
    /// </summary>
    public void SaveUserPass()
    {
        // An empty box stores null instead of an encoded value; other text goes through
        // UEncrypt.Encrypt, and Awake reverses it with UEncrypt.Decrypt.
        string user = this.GetFirstBox();
        if (string.IsNullOrEmpty(user))
            user = null;
        else
            user = UEncrypt.Encrypt(user);

        PlayerPrefs.SetString("username", user);
        string password = GetSecondBox();
        if (string.IsNullOrEmpty(password))
            password = null;
        else
            password = UEncrypt.Encrypt(password);

        PlayerPrefs.SetString("password",password);
        // Awake parses this value with DateTime.TryParse, and both calls use the current culture's
        // date format.
        PlayerPrefs.SetString("usertime", System.DateTime.Now.ToString());
    }
    public void CheckPassword()
    {
       
    }
    //获取账号密码并赋值输入框
    void Awake()
    {
        // Only the object named "Login" restores saved values; the register panel's boxes stay
        // empty.
        if (transform.name == "Login")
        {
            string usertime = PlayerPrefs.GetString("usertime");
            DateTime dt;
            // If the time is missing or can't be parsed, the method returns before either box is
            // touched.
            if (!DateTime.TryParse(usertime, out dt))
                return;
            // For example, a time saved eight days ago gives TotalDays of about 8, so nothing is
            // restored; a time saved six days ago passes.
            if ((DateTime.Now - dt).TotalDays > 7)
                return;
            string username = PlayerPrefs.GetString("username");
            if (!string.IsNullOrEmpty(username))
            {
                StringBuilder sb = new StringBuilder();
                username = UEncrypt.Decrypt(username);
                // NUL characters in the decoded text are dropped before the text is placed in the
                // box; the password below gets the same treatment.
                for (int i = 0; i < username.Length; i++)
                {
                    if (username[i] != (char)0)
                        sb.Append(username[i]);
                }

                transform.parent.GetChild(0).GetComponent<InputField>().text = sb.ToString();
            }
           
            string password = PlayerPrefs.GetString("password");
            if (!string.IsNullOrEmpty(password)) {
                password = UEncrypt.Decrypt(password);
                StringBuilder sb1 = new StringBuilder();
                for (int i = 0; i < password.Length; i++)
                {
                    if (password[i] != (char)0)
                        sb1.Append(password[i]);
                }
                transform.parent.GetChild(1).GetComponent<InputField>().text = sb1.ToString();
            } 
        }
    }
    /// <summary>
    /// 注册
    /// </summary>
    public void Regist()
    {
        // Each check runs in a fixed order: length, then characters, then the digit-and-letter
        // mix, then the matching confirmation, then the fourth box. Only the first check that
        // fails shows its prompt.
        string first = this.GetFirstBox();
        string second = this.GetSecondBox();

        int countInagal = 0;//计算不合法字符的数量
        int countNun = 0;//计算数字字符的数量
        int countEng = 0;//计算英文字符的量

        // The account scan stops at the first character outside 0-9, A-Z and a-z, so the account
        // adds at most 1 to countInagal.
        foreach (char item in first)
        {
            if ((item < '0') || (item > '9' && item < 'A') || (item > 'Z' && item < 'a') || item > 'z')
            {
                countInagal++;
                break;
            }
        }

        // Every password character counts as a digit, a letter or an illegal character. For
        // example, "abc12!" gives countEng 3, countNun 2 and countInagal 1, so it fails at the
        // character check.
        foreach (char item in second)
        {
            if (item >= '0' && item <= '9')
            {
                countNun++;
            }
            else if (item >= 'A' && item <= 'Z' || item >= 'a' && item <= 'z')
            {
                countEng++;
            }
            else
            {
                countInagal++;
            }
        }

        // Both lengths must be from 6 to 20 inclusive. A 5-character account fails here, before
        // the character checks run.
        if (first.Length > 5 && first.Length < 21 && second.Length > 5 && second.Length < 21)
        {
            if (countInagal == 0)
            {

                if (countNun > 0 && countEng > 0)
                {
                    if (this.GetSecondBox() != string.Empty)
                    {
                        // The third box must match the password exactly, including letter case.
                        if (this.GetSecondBox() == this.GetThirdBox())
                        {
                            if (GetForthBox() != String.Empty && GetForthBox() != null)
                            {
                                // The credentials are stored in PlayerPrefs before
                                // HttpClientRegister is created.
                                this.SaveUserPass();
                                // The account, the password and the fourth box's text are passed
                                // to HttpClientRegister.
                                HttpClientRegister registMsg = new HttpClientRegister(this.GetFirstBox(), this.GetSecondBox(), this.GetForthBox());
                            }
                            else
                            {
                                // This branch runs when the fourth box is empty.
                                mErrorPromt = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent,
                          UnityEngine.Vector3.zero, 0);
                                mErrorPromt.GetComponentInChildren<Text>().text = Language.Instance.Get("21052");
                                Destroy(mErrorPromt.gameObject, 2.0f);
                                Debug.Log("请输入激活码");
                            }

                        }
                        else
                        {
                            // This branch runs when the password and the third box differ.
                            mErrorPromt = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent,
                             UnityEngine.Vector3.zero, 0);
                            mErrorPromt.GetComponentInChildren<Text>().text = Language.Instance.Get("21053");
                            Destroy(mErrorPromt.gameObject, 2.0f);
                            Debug.Log("两次输入的密码不一致");

                        }
                    }


                }
                else
                {
                    // This branch runs when the password has no digit or no letter, for example
                    // "abcdef".
                    mErrorPromt = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent,
                       UnityEngine.Vector3.zero, 0);
                    mErrorPromt.GetComponentInChildren<Text>().text = Language.Instance.Get("21054");
                    Destroy(mErrorPromt.gameObject, 2.0f);
                    Debug.Log("密码至少需要包含一个英文字符且至少需要包含一个数字");

                }

            }
            else
            {
                mErrorPromt = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent,
                   UnityEngine.Vector3.zero, 0);
                mErrorPromt.GetComponentInChildren<Text>().text = Language.Instance.Get("21055");
                Destroy(mErrorPromt.gameObject, 2.0f);
                Debug.Log("用户名/密码只能使用数字或英文字符");
            }
        }
        else
        {
            mErrorPromt = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent,
            UnityEngine.Vector3.zero, 0);
            mErrorPromt.GetComponentInChildren<Text>().text = Language.Instance.Get("21056");
            Destroy(mErrorPromt.gameObject, 2.0f);
            Debug.Log("用户名/密码长度必须在6-20位英文字符之间");
        }
    }
    /// <summary>
    /// 登陆
    /// </summary>
    public void Login()
    {
        // Login uses the same length and character rules as Regist but skips the confirmation and
        // fourth-box checks. Its prompts use the same Language keys for the same failures.
        string first = this.GetFirstBox();
        string second = this.GetSecondBox();
        int countInagal = 0;//计算不合法字符的数量
        int countNun = 0;//计算数字字符的数量
        int countEng = 0;//计算英文字符的量

        foreach (char item in first)
        {
            if ((item < '0') || (item > '9' && item < 'A') || (item > 'Z' && item < 'a') || item > 'z')
            {
                countInagal++;
                break;
            }
        }

        foreach (char item in second)
        {
            if (item >= '0' && item <= '9')
            {
                countNun++;
            }
            else if (item >= 'A' && item <= 'Z' || item >= 'a' && item <= 'z')
            {
                countEng++;
            }
            else
            {
                countInagal++;
            }
        }

        if (first.Length > 5 && first.Length < 21 && second.Length > 5 && second.Length < 21)
        {
            if (countInagal == 0)
            {

                if (countNun > 0 && countEng > 0)
                {
                    this.SaveUserPass() ;
                    // When the checks pass, it passes the account, the password and 0 to
                    // HttpClientLoginer, after storing the credentials.
                    HttpClientLoginer loginMsg = new HttpClientLoginer(this.GetFirstBox(), this.GetSecondBox(),0);

                }
                else
                {
                    mErrorPromt = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent,
                       UnityEngine.Vector3.zero, 0);
                    mErrorPromt.GetComponentInChildren<Text>().text = Language.Instance.Get("21054");
                    Destroy(mErrorPromt.gameObject, 2.0f);
                    Debug.Log("密码至少需要包含一个英文字符且至少需要包含一个数字");

                }

            }
            else
            {
                // Logs the illegal-character count before showing the prompt; the account part of
                // that count is at most 1.
                Debug.Log(countInagal);
                mErrorPromt = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent,
                   UnityEngine.Vector3.zero, 0);
                mErrorPromt.GetComponentInChildren<Text>().text = Language.Instance.Get("21055");
                Destroy(mErrorPromt.gameObject, 2.0f);
                Debug.Log("用户名/密码只能使用数字或英文字符");
            }
        }
        else
        {
            // Both lengths must be 6 to 20; for example, a 21-character password lands here.
            mErrorPromt = HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent,
            UnityEngine.Vector3.zero, 0);
            mErrorPromt.GetComponentInChildren<Text>().text = Language.Instance.Get("21056");
            Destroy(mErrorPromt.gameObject, 2.0f);
            Debug.Log("用户名/密码长度必须在6-20位英文字符之间");
        }
    }
}
