/*
 * Serializable request body holding one suit id; the constructor stores it, then calls the base
 * Set.
 */
using System;
using Game;
using Game.ModleMate;
using Game.Sockets;
using SimpleJSON;

using Game.Tool;

namespace Main.SuitSpace
{
    [System.Serializable]
    public class SuitMate : SerializeMode
    {
        public int suit_id;
        public SuitMate(int Id)
        {
            suit_id = Id;
            this.Set();
        }
    }
}
