

/// <summary>
/// Shared singleton holding the creation mode that CreatChangeMgr reads on Awake.
/// </summary>
public class CreatLogic : Singleton<CreatLogic> {
    public eCreatType CreatType { get; set; }
}
