
/*
 * Declares an empty internal class whose constructor does nothing.
 */
namespace Assets.Script.Logic.Main
{
    class SoundManage
    {
        public SoundManage()
        {

        }
    }
}
