/*
 * Sets up the buy panel for one gun, choosing which purchase buttons, price texts and separators
 * are visible from the gun's coin and money prices; ChangeGunInfo.buyOrUpdate calls setInfo right
 * after activating the panel.
 */
using UnityEngine;

public class GunBuyPanelManage : MonoBehaviour {

	public UIButton m_buyUseMoney;

	public GameObject m_buyUseCoinWrite;
	public GameObject m_buyUseCoinWrite2;
	public UIButton m_buyUseCoin;

	public UIButton m_buyShouldUnlock;

	public UITexture m_or;
	public GameObject m_WriteObj;
	public UILabel m_write_1;
	public UILabel m_write_2;
	public GameObject m_getWriteObj;

	public void setInfo(int gunType, int gunId) {
		// When lock entry 3 is 0, gunType 1 with id 0 shows only the unlock button and returns
		// before any price lookup, so m_getWriteObj keeps its previous state.
		if(gunType == 1 && gunId == 0 && JFPlayerData.Instance.getLockInfo(3) == 0) {//中等加成（缺省）枪的特殊处理
			m_buyUseCoin.gameObject.SetActive(false);
			m_buyUseMoney.gameObject.SetActive(false);
			m_or.gameObject.SetActive(false);
			m_WriteObj.SetActive(false);
			
			m_buyShouldUnlock.gameObject.SetActive(true);
			return;
		}
		m_buyShouldUnlock.gameObject.SetActive(false);

		GunStruct m_gun = TSingleton<GunDataManage>.Instance.getGun(gunType, gunId);
		// vailNum counts the price types above zero. showCoin ends true only when the gun has a
		// coin price and no money price.
		int vailNum = 0;
		bool showCoin = false;

		if(m_gun.getNeedCoin() > 0) {
			m_buyUseCoin.gameObject.SetActive(true);
			showCoin = true;
			vailNum++;
		}else {
			m_buyUseCoin.gameObject.SetActive(false);
		}

		if(m_gun.getNeedMoney() > 0) {
			m_buyUseMoney.gameObject.SetActive(true);
			m_buyUseCoinWrite.SetActive(false);
			m_buyUseCoinWrite2.SetActive(true);
			showCoin = false;
			vailNum++;
		}else {
			m_buyUseMoney.gameObject.SetActive(false);
			m_buyUseCoinWrite.SetActive(true);
			m_buyUseCoinWrite2.SetActive(false);
		}
		
		// With both prices, the or marker shows and the price text is hidden. With only a coin
		// price, m_write_1 and m_write_2 get getOldCoin and getCoinSale. With only a money price
		// or with neither price, both are hidden.
		if(vailNum >= 2) {
			m_WriteObj.SetActive(false);
			m_or.gameObject.SetActive(true);
		}else {
			m_or.gameObject.SetActive(false);
			if(showCoin) {
				m_WriteObj.SetActive (true);
				m_write_1.text = m_gun.getOldCoin().ToString();
				m_write_2.text = m_gun.getCoinSale().ToString();
			}else {
				m_WriteObj.SetActive (false);
			}
		}

		//针对古人-重机关枪,走获得渠道显示
		if(JFPlayerData.Instance.MapZhongjiChallenge == 1 && m_gun.m_gunType == 3 && m_gun.m_gunId == 1) //开启挑战 显示
		{
			m_getWriteObj.SetActive(true);
		}else if(m_getWriteObj.activeSelf) {
			m_getWriteObj.SetActive(false);
		}
	}
}
