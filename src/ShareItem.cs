/*
 * A click shows the loading screen and asks JFPlayerData for share info; getShareFinished closes
 * it, then shows an error or the share gift screen.
 */
using UnityEngine;

/// <summary>
/// 分享按钮：服务器的分享内容取到后交给设备分享
/// </summary>
public class ShareItem : MonoBehaviour
{
	//点击分享：向服务器取分享内容
	public void OnClick()
	{
		UISwitchInputControl.getInstance.showLoading();
		JFPlayerData.Instance.GetShareInfo(this);
	}

	public void getShareFinished(bool bFinished, ShareData data)
	{
		UISwitchInputControl t_switch = UISwitchInputControl.getInstance;
		t_switch.closeLoading();
		if (!bFinished || data == null)
		{
			t_switch.ShowMessage(1, "网络链接错误,请稍后再次尝试！", 0);
			return;
		}
		t_switch.ShowShareGiftUI();
	}
}
