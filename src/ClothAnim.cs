/*
 * Animation-event handlers: each one calls a play or stop method on a Title component found on the
 * parent or grandparent, then disables this object's own Animator.
 */
using UnityEngine;

public class ClothAnim : MonoBehaviour {

	public void StopRateAnim()
	{
		transform.parent.GetComponent<Title>().PlayAnimInfo();
		gameObject.GetComponent<Animator>().enabled = false;
	}

	public void StopInfoAnim()
	{
		transform.parent.parent.GetComponent<Title>().StopAnimInfo();
		gameObject.GetComponent<Animator> ().enabled = false;
	}

	public void EndInfoAnim()
	{
		transform.parent.GetComponent<Title>().StopAnimRate();
		gameObject.GetComponent<Animator> ().enabled = false;
	}

	public void EndRateAnim()
	{
		transform.parent.parent.GetComponent<Title>().PlayAnimRate();
		gameObject.GetComponent<Animator> ().enabled = false;
	}
}
