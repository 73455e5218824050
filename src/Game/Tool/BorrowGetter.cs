namespace Game.Tool
{
    /// <summary>
    /// 借衣: made when the dressing room enters borrow mode (BorrowManage); the borrow starts with
    /// no friend's wardrobe chosen and no borrow in force.
    /// </summary>
    public class BorrowGetter
    {
        public BorrowGetter()
        {
            SaveFriendsInformation.frienduid = 0;
            SaveFriendsInformation.borrowtime = 0;
            SaveFriendsInformation.ClothModleDic.Clear();
        }
    }
}
