/*
 * Keeps a clock offset to the server. SetServerTime stores server time minus local time in
 * file-time ticks. Each frame, Update adds that offset to local now, shows the result and stores
 * it for the static Now.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerTime : MonoBehaviour
{
    [SerializeField]
    private Text _text;

    private ServerTime()
    {

    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public static System.DateTime Now
    {
        get
        {
            return System.DateTime.FromFileTime(_now);
        }
    }

    private static long _timeDifference = 0;

    private static System.DateTime _serverTime;

    private static long _now;

    void Update()
    {
        _now = _timeDifference + System.DateTime.Now.ToFileTime();
        _text.text = System.DateTime.FromFileTime(_now).ToString();
    }

    public static void SetServerTime(string serverTime)
    {
        _serverTime = System.Convert.ToDateTime(serverTime);
        // If the server reads 10:00:05 while local time is 10:00:00, the offset is 50,000,000
        // ticks of 100 ns, and Now runs five seconds ahead of local time.
        _timeDifference = _serverTime.ToFileTime() - System.DateTime.Now.ToFileTime();
    }
}
