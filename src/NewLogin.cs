/*
 * Sends the login form through HttpCheckClient and logs the reply. SendMessage adds an
 * HttpCheckClient component when none exists yet. The endpoint and type default to "login" and 1
 * on the first send. The request body is built from the text of the first two InputFields among
 * the parent's children. ReceiveMessage is installed as the client's callback before the request
 * is sent, replacing any earlier one.
 */
using Game.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewLogin : MonoBehaviour
{

    string m_TcpAdr;
    int n_Type;
    string m_MsgSend;
    private static NewLogin instance;

    //继续按钮被调用
    public static NewLogin Instance
    {
        get { return instance; }
    }

    void Awake()//初始化实例
    {
        // A later instance leaves the existing one registered and simply returns; it is not
        // destroyed.
        if (instance != null && instance != this)
        {
            return;
        }
        instance = this;
    }


    public void SendLog()
    {
        SendMessage();
    }


    protected void SendMessage()//发送登录数据函数
    {
        if (HttpCheckClient.Intance == null)
        {
            // The send below dereferences HttpCheckClient.Intance, so the added component must
            // make itself that instance by then.
            gameObject.AddComponent<HttpCheckClient>();
        }
        if (m_TcpAdr == null)
        {
            m_TcpAdr = "login";
            n_Type = 1;
        }

        //定义一个MOODE
        RegisterMode mode = new RegisterMode(transform.parent.GetChild(0).GetComponent<InputField>().text, transform.parent.GetChild(1).GetComponent<InputField>().text);//构造参数mode
        m_MsgSend = JsonUtility.ToJson(mode);//转JSON
        //注册DELEGATE
        HttpCheckClient.Intance.delNetGoodsList = new Game.Tool.UnityDelegate.DelGoodsLottery(ReceiveMessage);
        //调用发送方法
        HttpCheckClient.Intance.SendMessage(m_MsgSend, n_Type, m_TcpAdr, null);
    }

    protected void ReceiveMessage(string smg)//接收返回消息
    {
        // Clears the client's IsAcceptSever flag once a reply arrives; the parsed node is not used
        // further.
        HttpCheckClient.Intance.IsAcceptSever = false;
        Debug.Log(smg + "QQQQQQ");
        var jsonString = SimpleJSON.JSONNode.Parse(smg);//解析获得的JSON
    }

    protected void ChangeScene()//跳转到GameStart场景
    {
        SceneManager.LoadScene("GameStart");
    }
}
