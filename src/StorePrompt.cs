/// <summary>
/// Buying raises the StorePrompt "Buy" event with 0 through EventDispatch, then closes the prompt.
/// </summary>
public class StorePrompt : Game.UIView.Shop.ShopPrompt {

    protected override void OnClickBuy()
    {
        Singleton<EventDispatch>.Instance.TriggerEvent("StorePrompt", "Buy",0);
        OnClickExit();
    }
}
