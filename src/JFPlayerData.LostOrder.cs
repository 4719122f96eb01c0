/*
 * Completes a lost purchase by calling buySuccess with the stored goods id, then empties the saved
 * LastOrder key.
 */
using UnityEngine;
using LitJson;


public partial class JFPlayerData {
	//购买成功-二次确认-回调
	public delegate void PayCallBack();
	public delegate void RMBCallBack();
	public class item_cdk {
		public string itemId;//物品Id
		public int itemNum;//物品数量

	}
	//补单方法
	public void GiveLostOrder()
	{
		Debug.Log("GiveLostOrder---------开始补单:"+lostGoodsId);
		buySuccess(int.Parse(lostGoodsId), string.Empty);

		// Cleared only after buySuccess returns, so a non-numeric lostGoodsId throws in int.Parse
		// and leaves the key in place.
		PlayerPrefs.SetString("LastOrder", string.Empty);
	}
}
