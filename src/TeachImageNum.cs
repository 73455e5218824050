
/*
 * Holds one shared static integer, starting at zero, with no other behaviour.
 */
using Game.Tool;
using Game.Logic;
public static class TeachImageNum
{
    public static int imageNum = 0;
}
