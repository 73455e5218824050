/*
 * Stores an error code in a shared static field, logs the message, then raises GetCompetitionDress
 * with the value 2.
 */
using Game.Sockets;
using UnityEngine;
namespace Game.Match
{
    public class MatchCrystalSmg
    {
        public static int error;
        public static void MatchCrystalAriver(string smg,int _error)
        {
            error = _error;
            Debug.Log(smg);
            Singleton<EventDispatch>.Instance.TriggerEvent<int>("GetCompetitionDress", 2);
        }
    }
}
