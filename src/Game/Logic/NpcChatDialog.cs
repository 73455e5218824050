

/*
 * Holds one static switch, starting open, that every caller reads through IsOpen and changes with
 * setOpen.
 */
namespace Game.Logic
{
    public class NpcChatDialog
    {
        protected static bool isOpen = true;

        public static bool IsOpen
        {
            get
            {
                return isOpen;
            }
        }
        public static void setOpen(bool isSpecialOpen)
        {
            isOpen = isSpecialOpen;
        }
    }
}
