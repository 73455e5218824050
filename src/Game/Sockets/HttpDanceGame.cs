using UnityEngine;
using UnityEngine.EventSystems;
using Game.Tool;
using Game.Logic.Formula;

namespace Game.Sockets
{
    /// <summary>
    /// Adds nothing to HttpCheck; all of its behaviour is inherited.
    /// </summary>
    public class HttpDanceGame : HttpCheck
    {

    }
}
