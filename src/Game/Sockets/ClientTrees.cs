/*
 * Holds a serializable pair of a string id and a starting number.
 */
using System;

namespace Game.Sockets
{
	[Serializable]
	public class ClientTrees
	{
		public string uid;
		public int start;
		public ClientTrees( string id, int num)
		{
			uid = id;
			start = num;
		}
	}
}
