/*
 * In map region 1 with MapPrimary below 11, sets this sprite's atlas to m_atlas at start.
 */
using UnityEngine;

public class GuideMoneyTaskActive : MonoBehaviour {
	public UIAtlas m_atlas;
	
	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1){
			if(JFPlayerData.Instance.MapPrimary < 11){
				gameObject.GetComponent<UISprite>().atlas = m_atlas;
			}
		}
	}
}
