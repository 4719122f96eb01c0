using UnityEngine;

/// <summary>
/// Settlement screen of the kill task. Win or loss, the kills of this run are added to the kill
/// total; then the mission pays through mapSuc/mapFail (a first win of the current challenge also
/// pays its coin) and the next challenge opens once the current one is finished and the total
/// reaches its count. Its buttons call UIInputControl.
/// </summary>
public class KillTaskGameOverControl : MonoBehaviour
{
	public GameObject m_sucObj;
	public GameObject m_failObj;

	public UILabel m_killLabel;
	public UILabel m_totalLabel;
	public UILabel m_moneyLabel;
	public UILabel m_experienceLabel;
	public UILabel m_coinLabel;
	public UILabel m_infoLabel;

	private bool m_isRun;

	public void GameOverAnimationRun(int gameType)
	{
		if (m_isRun)
			return;
		m_isRun = true;

		JFPlayerData pd = JFPlayerData.Instance;
		SmallMapStruct[] jobs = TSingleton<MapManage>.Instance.m_killJob;
		bool suc = gameType == 1;
		int level = pd.getStartGameLevel();
		int kill = GameDataControl.getInstance.KillNumber;
		int money = suc ? pd.MapSucBaseMoney() : pd.MapFailBaseMoney();
		int experience = suc ? pd.MapSucExperces() : pd.MapFailExperces();
		// Same rule as mapSuc: the coin is paid on the first win of the current challenge.
		int coin = (suc && level == pd.MapZhongjiChallenge && pd.getLevelFinish() == 0) ? jobs[level - 1].getCoin() : 0;
		m_infoLabel.text = suc ? pd.getWinInfo() : pd.getLoseInfo();

		pd.m_gameOverType = gameType;
		pd.setLastLevelNum(kill.ToString());
		pd.setKillTaskTotal((pd.getKillTaskTotal() + kill).ToString());
		pd.addTodayData(0, GameDataControl.getInstance.KillHeadNumber, kill);
		GameOverControl.addBattleTotals(suc);
		if (suc)
			pd.mapSuc(money, experience);
		else
			pd.mapFail(money, experience);

		// 开启下一个狂暴任务
		while (pd.MapZhongjiChallenge < jobs.Length && pd.checkKillTaskFinish(pd.MapZhongjiChallenge - 1) && pd.checkKillTaskTotal(pd.MapZhongjiChallenge))
		{
			pd.MapZhongjiChallenge++;
			pd.setLevelFinish("0");
		}
		pd.SaveDataThread();

		m_sucObj.SetActive(suc);
		m_failObj.SetActive(!suc);
		m_killLabel.text = kill.ToString();
		m_totalLabel.text = pd.getKillTaskTotal().ToString();
		m_moneyLabel.text = "+" + money;
		m_experienceLabel.text = "+" + experience;
		m_coinLabel.text = "+" + coin;
	}
}
