using UnityEngine;

public interface IPlayerInfo
{
	/// <summary>
	/// Players the info get.
	/// </summary>
	/// <param name="parent">Parent.</param>
	void PlayerInfoGet(Transform parent);

	void SetActive(bool isActive);

	string TitleName { get; }
}
