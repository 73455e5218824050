/*
 * Resets a plane under a parent, and fetches player info by parent and index.
 */
using UnityEngine;

public interface IMenuPlane
{
	void ResetPlane(Transform parent);

	IPlayerInfo IPlayerInfoGet(Transform parent, int index);
}
