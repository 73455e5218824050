using UnityEngine;

namespace Game.Manage
{
    /// <summary>
    /// Script of the shared talk prefab (Prefab/Talk/Shop_Goods) on the dialogue screens;
    /// ShopManage removes it before attaching the shop scripts.
    /// </summary>
    public class NetDanceListNpc : MonoBehaviour
    {
    }
}
