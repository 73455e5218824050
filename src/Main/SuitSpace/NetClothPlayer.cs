using UnityEngine;

namespace Main.SuitSpace
{
    /// <summary>
    /// 玩家模型: dresses this object's DancePvp model in the outfit the server keeps for the player.
    /// Mode is the DancePvp scene code (1 大厅: the player's own ClothFreeChangeList).
    /// </summary>
    public class NetClothPlayer : MonoBehaviour
    {
        public int Mode;

        void Start()
        {
            DancePvp mPlayer = GetComponent<DancePvp>();
            if (mPlayer == null)
            {
                mPlayer = gameObject.AddComponent<DancePvp>();
            }
            mPlayer.NAddrScene = Mode;
            mPlayer.PlayerEnemyCloth();
        }
    }
}
