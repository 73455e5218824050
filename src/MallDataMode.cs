/*
 * Request body for a purchase: sets the inherited uid and the chosen mall ID.
 */
using UnityEngine;
using Game.Sockets;
using System;

[System.Serializable]
public class MallDataMode:SerializeMode
{
	[SerializeField]
	protected int mall_id;

	public MallDataMode( int roboto )
	{
		uid = UserPlayer.Instance.uid;
		mall_id = roboto;
	}
}
