using UnityEngine;

public interface IHttpCreat
{
	void HttpCreatSend();
}
