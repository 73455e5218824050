using UnityEngine;

/// <summary>
/// 列表单元管理: the cells are this object's children, child 0 being the one copied when more are
/// needed as it was before the owner first filled it (a new cell wakes unfilled, as one made from the
/// prefab would). SetAmount shows cells 0..amount-1, hides the rest and asks the owner to fill the
/// shown ones, so it also redraws a list whose count did not change.
/// </summary>
public class NpcManage : MonoBehaviour
{
    public delegate void UpdateChildrenDelegate(int index, Transform trans);
    public event UpdateChildrenDelegate updateChildrenCallback;
    // a hidden copy of child 0 taken before the owner first fills it
    GameObject cell;

    public void SetAmount(int amount)
    {
        if (cell == null && transform.childCount > 0)
        {
            cell = Instantiate(transform.GetChild(0).gameObject);
            cell.name = transform.GetChild(0).name;
            cell.SetActive(false);
        }
        if (amount > 0)
        {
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

    void OnDestroy()
    {
        Destroy(cell);
    }
}
