/// <summary>
/// 邮件奖励：登录取邮件时服务器已告知能否领取（setAwardDataGet），点击后发放列表中的第一份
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

	public void getAward()
	{
		UISwitchInputControl t_switch = UISwitchInputControl.getInstance;
		string[] t_award = JFPlayerData.Instance.GetAward();
		if (t_award != null && t_award.Length > 0)
		{
			JFPlayerData.Instance.GiveReward(t_award);
		}
		else
		{
			t_switch.ShowMessage(1, "暂无可领取的奖励！", 0);
		}
		t_switch.UserGetUpdate();
	}

	// 服务器奖励数据返回后刷新领取按钮
	public void AwardFinished(bool bFinished)
	{
		UISwitchInputControl t_switch = UISwitchInputControl.getInstance;
		if (t_switch != null)
		{
			t_switch.closeLoading();
			t_switch.UserGetUpdate();
		}
	}
}
