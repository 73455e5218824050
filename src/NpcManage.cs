using UnityEngine;

/// <summary>
/// 列表单元管理: the cells are this object's children, child 0 being the one copied when more are
/// needed (a new cell wakes as one made from the prefab would). SetAmount shows cells 0..amount-1,
/// hides the rest and asks the owner to fill the shown ones, so it also redraws a list whose count
/// did not change.
/// </summary>
public class NpcManage : MonoBehaviour
{
    public delegate void UpdateChildrenDelegate(int index, Transform trans);
    public event UpdateChildrenDelegate updateChildrenCallback;

    public void SetAmount(int amount)
    {
        if (amount > 0)
        {
            GameObject cell = transform.GetChild(0).gameObject;
            while (transform.childCount < amount)
            {
                Instantiate(cell, transform).SetActive(true);
            }
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.GetChild(i);
            trans.gameObject.SetActive(i < amount);
            if (i < amount && updateChildrenCallback != null)
            {
                updateChildrenCallback(i, trans);
            }
        }
    }
}
