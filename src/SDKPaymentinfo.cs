/*
 * Serializable set of payment fields that SDKBridge.Pay hands unchanged, with a result delegate,
 * to AndroidSDKBridge.Pay.
 */
using System;
[Serializable]
public class SDKPaymentInfo
{
	public string roleId;
	public string callBackStr;
	public double money;
	public int payType;
	public int moreCharge;
	public string productName;
	public int rate;
	public string gameGold;
	public string goodsId;
	public string outOrderNo;
	public int coinsAmount;
	public string platformGoodsId;
	public string exStr;
	public Args args;
	public string zoneId;
}
