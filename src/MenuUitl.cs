/*
 * Holds plain data: PushInfo with ten public int fields, and MianMenu with one shared int array.
 */
using System.Security.Cryptography;
using Game.Sockets;
using Game;
public class PushInfo
{
    public int task;
    public int mail;
    public int liveness;
    public int friend;
    public int checkin;
    public int power;
    public int daycheckin;
    public int activeNotice;
    public int activeAnn;
    public int cardss;
}
public class MianMenu
{
    /// <summary>
    /// Static, so every caller shares one 17-slot array that starts as zeros.
    /// </summary>
    public static int[] mMainShow = new int[17];
}
