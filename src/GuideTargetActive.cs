/*
 * In map region 1, while in the shooting scene, marks a target with the count animation. m_id 1, 2
 * and 4 show on MapPrimary 12, 3 and 9. m_id 3 shows once when a second gun exists and the
 * change-item hint has not been seen. Any other case, including m_id 0, deactivates the object at
 * start. On its first frame after a show, Update shows the one-time hint if needed and destroys
 * the object 4 seconds later.
 */
using UnityEngine;

public class GuideTargetActive : MonoBehaviour {
	private bool m_isShow = false;
	public int m_id;
	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene){
			if(m_id == 0){

			}
			else if(m_id == 1){
				if(JFPlayerData.Instance.MapPrimary == 12){
					gameObject.SetActive(true);
					gameObject.GetComponent<GuideShouAnim>().runCount();
					m_isShow = true;
					return;
				}
			}
			else if(m_id == 2){
				if(JFPlayerData.Instance.MapPrimary == 3){
					gameObject.SetActive(true);
					gameObject.GetComponent<GuideShouAnim>().runCount();
					m_isShow = true;
					return;
				}
			}
			else if(m_id == 3){
				if(JFPlayerData.Instance.getOhterGun() != null){
					// GetInt returns 0 for a missing key, so the hint keeps qualifying until
					// Update stores 1 under this key.
					if(PlayerPrefs.GetInt("_isFirstShowChangeItem") == 0){
						m_isChangeItemShow = true;
						m_isShow = true;
						return;
					}
				}
			}
			else if(m_id == 4){
				if(JFPlayerData.Instance.MapPrimary == 9){
					gameObject.SetActive(true);
					gameObject.GetComponent<GuideShouAnim>().runCount();
					m_isShow = true;
					return;
				}
			}
		}
		gameObject.SetActive(false);
	}
	
	private bool m_isChangeItemShow = false;
	
	private bool m_isDestory = false;
	void Update(){
		if(m_isShow && JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene){
			m_isShow = false;
			
			if(m_isChangeItemShow){
				m_isChangeItemShow = false;
				PlayerPrefs.SetInt("_isFirstShowChangeItem",1);
				UIInputControl.getInstance.ShowMessage(StringManage.str_alert_firstChangeItem,1);
				gameObject.SetActive(true);
				gameObject.GetComponent<GuideShouAnim>().runCount();
			}
			if(!m_isDestory){
				Destroy(gameObject,4);
			}
			m_isDestory = true;
		}
	}
	
	/// <summary>
	/// Only deactivates the object; nothing is destroyed here.
	/// </summary>
	public void DestorySelf(){
		gameObject.SetActive(false);
	}
}
