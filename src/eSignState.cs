using UnityEngine;

public enum eSignState
{
	eNone,
	eReceive,
	eRetroactive,
	eReceived,
}
