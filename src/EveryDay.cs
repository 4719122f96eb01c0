/*
 * Daily task panel that initialises each EveryDayItem on Start and pays out a reward when an
 * item's claim button is pressed. getInstance finds the scene's EveryDay on first use and logs an
 * error if there is none. A successful claim shows m_TouchObj for 0.7 seconds, then opens the
 * reward popup and hides it.
 */
using UnityEngine;
using System.Collections;

public class EveryDay : MonoBehaviour {

    public EveryDayItem[] m_Items;
    public GameObject m_TouchObj;
    private static EveryDay _instance;

    public static EveryDay getInstance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType (typeof(EveryDay)) as EveryDay;
                
                if (_instance == null) {
                    Debug.LogError ("There needs to be one active EveryDay script on a GameObject in your scene.");
                }
            }
            
            return _instance;
        }
    }

    void Start() {
        for (int i = 0; i < m_Items.Length; i++) {
            m_Items[i].Init ();
        }
    }

    public void GetEveryDay_Item(int nType) {
        // castEveryDay returns the money granted. A positive result refreshes item nType - 1, so
        // item types are one-based and follow the array order. Otherwise a message appears only if
        // bEveryDayGetFinished is true for that task.
        int nMoney = JFPlayerData.Instance.castEveryDay (nType);
        if (nMoney > 0) {
            m_TouchObj.SetActive(true);
            StartCoroutine(ShowGets(nMoney));
            m_Items [nType - 1].getBtn_Item ();

        } else if(JFPlayerData.Instance.bEveryDayGetFinished(nType)){
			UISwitchInputControl.getInstance.ShowMessage(4, "今日任务已完成！", 0);
		}
    }

    IEnumerator ShowGets(int nMoney) {
        yield return new WaitForSeconds (0.7f);

        // The reward popup receives a single entry with id 6 and amount nMoney.
        UISwitchInputControl.getInstance.showGetGoods(new int[1]{6}, new int[1]{nMoney}, 0);
        m_TouchObj.SetActive (false);
    }

	public void CloseEveryDay_Item() {
            this.gameObject.SetActive(false);
    }
}
