/// <summary>
/// Serializable pair of level and growing_bag_id; the constructor assigns both, then calls Set.
/// </summary>
[System.Serializable]
public class GrowingReward : Game.Sockets.SerializeMode
{
    public int growing_bag_id;
    public int level;

    public GrowingReward(int lv, int bagId)
    {
        growing_bag_id = bagId;
        level = lv;
        Set();
    }
}
