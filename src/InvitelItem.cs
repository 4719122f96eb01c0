/*
 * Forwards a click to the invite manager, using this object's name as the reward id.
 */
using UnityEngine;

public class InvitelItem : MonoBehaviour {

	public void GetItem()
	{
		InvitelManage.getInstance.InvitelGetBtn(gameObject.name);
	}
}
