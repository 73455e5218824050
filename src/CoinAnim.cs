/*
 * Animation-event relay that calls WaitScendTime on the parent's LootsIcon, which pauses and then
 * destroys it.
 */
using UnityEngine;

using Game.Award;

public class CoinAnim : MonoBehaviour
{
    public void AnimEvent()
    {
        this.transform.parent.GetComponent<LootsIcon>().WaitScendTime();
    }

}
