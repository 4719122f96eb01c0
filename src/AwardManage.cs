/// <summary>
/// 邮件奖励：取邮件时得到待领列表，点击后向服务器领取（setAwardDataGet），领取成功发放列表中的第一份
/// </summary>
public class AwardManage
{
	private static AwardManage mInstance;

	public static AwardManage Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new AwardManage();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Shows the loading view before the request; AwardFinished closes it when the result comes
	/// back.
	/// </summary>
	public void getAward()
	{
		UISwitchInputControl.getInstance.showLoading();
		NetWorkManage.Instance.getAward();
	}

	// 服务器领取结果返回后发放奖励并刷新领取按钮
	public void AwardFinished(bool bFinished)
	{
		UISwitchInputControl t_switch = UISwitchInputControl.getInstance;
		t_switch.closeLoading();
		// The pending list is read only on success. An empty or null list shows the no-reward
		// message, and a failure shows the network error.
		string[] t_award = bFinished ? JFPlayerData.Instance.GetAward() : null;
		if (t_award != null && t_award.Length > 0)
		{
			JFPlayerData.Instance.GiveReward(t_award);
		}
		else
		{
			t_switch.ShowMessage(1, bFinished ? "暂无可领取的奖励！" : "网络链接错误,请稍后再次尝试！", 0);
		}
		// Refreshes the reward button whether or not anything was given.
		t_switch.UserGetUpdate();
	}
}
