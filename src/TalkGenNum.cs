/*
 * Shows the number passed by NetLoots.my_NetLoot.LootsEvent in this object's Text. It subscribes
 * in Awake and unsubscribes in OnDestroy, so the event stops calling a destroyed label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkGenNum : MonoBehaviour {
    Text gen_num;
    // Use this for initialization
    void Awake () {
        gen_num = GetComponent<Text>();
        NetLoots.my_NetLoot.LootsEvent += Gen_Num;
	}
    void OnDestroy()
    {
        NetLoots.my_NetLoot.LootsEvent -= Gen_Num;
    }
    void Gen_Num(int num1) {
        Debug.Log(num1);
        gen_num.text = num1.ToString();
    }
}
