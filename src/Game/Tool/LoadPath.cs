
/*
 * Holds one fixed, read-only resource path string under Prefab.
 */
namespace Game.Tool
{
    public class LoadPath
    {
        public LoadPath()
        {
        }

        public static readonly string CreatPath ="Prefab/ScenePath/Creat_Color_Part";
    }
}
