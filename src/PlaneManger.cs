/*
 * On wake, creates a copy of the PartModle prefab and draws its Canvas at sorting order 5.
 */
using UnityEngine;


public class PlaneManger : MonoBehaviour
{
    public GameObject PartModle, Ui_panle;
    private void Awake()
    {
        GameObject AA = Instantiate(PartModle);
        AA.GetComponent<Canvas>().sortingOrder = 5;
    }
}
