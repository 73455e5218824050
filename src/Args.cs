using System;

/// <summary>
/// Extra arguments of a payment (SDKPaymentInfo.args); the game sets none.
/// </summary>
[Serializable]
public class Args
{
}
