/*
 * Shows the daily entry count, but hides itself in region 1 while MapPrimary is below 6. While
 * active, Update compares the cached count each frame and reruns setNum when it differs.
 */
using UnityEngine;

public class DailyEnterNum : MonoBehaviour {
	public UILabel m_num;
	int nBasicNum = -1;

	void Start() {
		setNum();
	}

	public void setNum() {
		nBasicNum = JFPlayerData.Instance.getEnterDailyNum();

		if (JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary <6) {
			gameObject.SetActive(false);
		} else {
			gameObject.SetActive(true);
			m_num.text = nBasicNum.ToString();
		}
	}

	void Update() {
		if (nBasicNum != JFPlayerData.Instance.getEnterDailyNum()) {
			setNum();
		}
	}
}
