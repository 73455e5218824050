/*
 * Writes a random first name into namefield and only logs it together with a random last name; int
 * Random.Range excludes its upper bound, keeping each index in range.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomNameGet : MonoBehaviour {

    public InputField namefield;
    public void OnClickSetName()
    {
        string value1uth = Singleton<RandomName>.Instance.firstnamelist[Random.Range(0, Singleton<RandomName>.Instance.Get_firstNameNumber())];
        string value2uth = Singleton<RandomName>.Instance.lastnamelist[Random.Range(0, Singleton<RandomName>.Instance.Get_lastNameNumber())];
        Debug.Log(value1uth + "·" + value2uth);

        namefield.text = value1uth;
    }
}
