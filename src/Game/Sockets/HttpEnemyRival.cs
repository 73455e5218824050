/*
 * Logs each reply to the Unity console, then hands it unchanged to NetRivalNature's handling.
 */
using UnityEngine;

namespace Game.Sockets
{
    public class HttpEnemyRival : NetRivalNature
    {
        protected override void ReceiveMessage(string smg, int type)
        {
            Debug.Log(smg);

            base.ReceiveMessage(smg, type);
        }
    }
}
