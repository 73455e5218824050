/*
 * Fixed anchored positions for the ten dance points; array index i belongs to the point with ID i
 * + 1.
 */
using UnityEngine;

public class PointPos
{
    public static Vector3 Pos1 = new Vector3(11, 498, 0);
	public static Vector3 Pos2 = new Vector3(-459, 146, 0);
	public static Vector3 Pos3 = new Vector3(-100, 146, 0);
	public static Vector3 Pos4 = new Vector3(123, 146, 0);
	public static Vector3 Pos5 = new Vector3(482, 146, 0);
	public static Vector3 Pos6 = new Vector3(-170, -75, 0);
	public static Vector3 Pos7 = new Vector3(193, -75, 0);
	public static Vector3 Pos8 = new Vector3(10, -210, 0);
	public static Vector3 Pos9 = new Vector3(-286, -425, 0);
	public static Vector3 Pos10 = new Vector3(308, -425, 0);
    /// <summary>
    /// Vector3 is a struct, so each instance array copies the static values when constructed.
    /// </summary>
    public Vector3[] Pos = new Vector3[] {Pos1, Pos2, Pos3, Pos4, Pos5, Pos6, Pos7, Pos8, Pos9, Pos10 };
}
