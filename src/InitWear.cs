/*
 * Holds a process-wide static string, clothing kinds with explicit sparse ids, and a serializable
 * kind-and-texture pair.
 */
using System;
using UnityEngine;

public static class SituationSave
{
    public static string situation;

}
/// <summary>
/// Numbers are explicit and unordered, for example dress is 3 and bra is 32.
/// </summary>
public enum InitKindEnum
{
    Nodu = 0,
    Hair = 1,
    Face = 2,
    bra = 32,
    underpants = 33,
    underdress = 34,
	LeftHold = 18,
	RightHode = 19,
	handHode = 20,
	trousers1= 6,
	trousers2 =31,
	dress =3,
	shirt=5
}

[Serializable]
public struct InitWear
{
	[SerializeField]
	private InitKindEnum kind;
	[SerializeField]
	private Texture texture;
}
