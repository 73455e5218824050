using UnityEngine;
using MyUI;
using Game.Download;
using Game;
using Game.Utility;
using Game.Sockets;
using Game.ABManager;
/// <summary>
/// Holds no fields or methods; an instance carries no card data.
/// </summary>
public class CardInfo
{
}
