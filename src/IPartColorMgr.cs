/*
 * Lists all cloth color ids and looks up ClothColor or CreatGlod entries by int id.
 */
using System.Collections.Generic;

public interface IPartColorMgr
{
	List<int> ClothColorAllIdGet();

	ClothColor ClothColorIdGet(int id);

	CreatGlod CreatGlodIdGet(int id);
}
