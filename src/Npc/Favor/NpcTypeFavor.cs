/// <summary>
/// 好感类型: NpcModle.mTypeFavor, read from the npc_show column of Npc.csv
/// </summary>
namespace Npc.Favor
{
    public enum NpcTypeFavor
    {
        NORMAL = 1, //普通
        IDLE = 2,   //不参与好感
        MAIL = 3,   //无好感奖励
    }
}
