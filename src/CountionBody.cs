using Game.ModleMate;
using UnityEngine;

/// <summary>
/// 继续舞会的角色 (Prefab/Party/CountionBody, made by the start's "Continue"): the body (DancePvp
/// under PartyPlayerDont) is dressed in the clothes of the party continue_chapter rebuilt
/// (CountionDance), then handed over to "GameDebut" as entering a party does (PartManage.ToChapter).
/// </summary>
public class CountionBody : MonoBehaviour
{
    void Start()
    {
        UserPlayer.Instance.ClothDanceList = CountionDance.GetListClothModle();
        GetComponentInChildren<DancePvp>().EnemyCloth(CountionDance.GetListClothModle(), null, 1f, 14, ToDebut);
    }

    private void ToDebut()
    {
        GameObjectDont.GDInstance.PartModleDontDestroy(gameObject);
        GameStartLogic.Instance.LoadScence("GameDebut");
        GameStartLogic.Instance.loadOverDo();
    }
}
