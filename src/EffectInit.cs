/*
 * Copies the ids of the currently worn clothes in Awake and starts a coroutine that waits one
 * physics step and then ends.
 */
using Game.ModleMate;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectInit : MonoBehaviour
{
    private List<int> listEffectClothId;

    WaitForFixedUpdate mWaitUpdate;
    void Awake()
    {
        listEffectClothId = new List<int>(PartModleData.instance.DicCurrClothes.Keys);
        mWaitUpdate = new WaitForFixedUpdate();
        StartCoroutine(EffectReset());
    }

    IEnumerator EffectReset()
    {
        yield return mWaitUpdate;
    }
}
