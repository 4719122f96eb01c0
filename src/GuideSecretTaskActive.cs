/*
 * While guide entry 18 is 0, the sprite uses m_atlas until a gun qualifies, then m_atlasNor. A gun
 * qualifies if it is the main gun or the other gun (when there is one), has GunType 1 and has
 * Damage of at least 134. Update keeps checking every frame until this holds, and m_state then
 * stops all further checks.
 */
using UnityEngine;

public class GuideSecretTaskActive : MonoBehaviour {
	public UIAtlas m_atlas;
	public UIAtlas m_atlasNor;
	public UISprite m_sprite;
	
	private bool m_state;
	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.getGuideByIndex(18) == 0){
			if(((JFPlayerData.Instance.getMainGun().Damage >= 134) && (JFPlayerData.Instance.getMainGun().GunType == 1)) || ((JFPlayerData.Instance.getOhterGun() != null) && (JFPlayerData.Instance.getOhterGun().Damage >= 134) && (JFPlayerData.Instance.getOhterGun().GunType == 1))){
				m_sprite.atlas = m_atlasNor;
				m_state = true;
			}
			else{
				m_sprite.atlas = m_atlas;
				m_state = false;
			}
		}
	}
	
	void Update(){
		if(m_state){
			return;
		}
		if(JFPlayerData.Instance.getGuideByIndex(18) == 0){
			if(((JFPlayerData.Instance.getMainGun().Damage >= 134) && (JFPlayerData.Instance.getMainGun().GunType == 1)) || ((JFPlayerData.Instance.getOhterGun() != null) && (JFPlayerData.Instance.getOhterGun().Damage >= 134) && (JFPlayerData.Instance.getOhterGun().GunType == 1))){
				m_sprite.atlas = m_atlasNor;
				m_state = true;
			}
		}
	}
}
