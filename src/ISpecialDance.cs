using Game.ModleMate;

public enum eSpecialDance
{
	eArena,//角斗士
	eBar,//酒吧
	eSlum,//贫民窟
	eMaid,
	eChurch,//教堂
	eTower,
}
public interface ISpecialDance
{
	/// <summary>
	/// Adds the special dance.
	/// </summary>
	/// <param name="mDance">M dance.</param>
	void AddSpecialDance(Dance mDance);

	void SpecialMaxNum(int num);

	void Crear();
}
