/*
 * Sets an achievement badge's texture, and whether its "Effect" child is active, from the
 * achievement's icon group and its current state. Start reads the achievement index from this
 * object's name and computes the type once. setAchievementType can be called again later to
 * refresh it.
 */
using UnityEngine;

public class UISceneAchievementEffect : MonoBehaviour
{
	public Texture m_Effect_1_enable;
	public Texture m_Effect_1_disable;
	public Texture m_Effect_2_enable;
	public Texture m_Effect_2_disable;
	public Texture m_Effect_3_enable;
	public Texture m_Effect_3_disable;
	public Texture m_Effect_4_enable;
	public Texture m_Effect_4_disable;
	public Texture m_Effect_5_enable;
	public Texture m_Effect_5_disable;
	
	private UITexture m_selfUITexture;
	private GameObject m_selfEffect;
	private int _Id;
	private int _AchievementType;
	
	
	void Start ()
	{
		m_selfUITexture = GetComponent<UITexture> ();
		m_selfEffect = transform.FindChild ("Effect").gameObject;
		// The name is expected to be a two-character prefix followed by the index, so "T_7" gives
		// 7.
		_Id = int.Parse (gameObject.name.Remove (0, 2));
		
		setAchievementType ();
	}
	
	public void setAchievementType ()
	{
		// Each icon group takes three consecutive values, so ico 2 with a state of 1 gives 3 * 1 +
		// 1 + 1 = 5. Only ico 1 to 5 with states 0 to 2 land in the handled range of 1 to 15.
		AchievementType = 3 * (TSingleton<AchievementManage>.Instance.m_achievement [_Id].ico - 1) + 
			JFPlayerData.Instance.getAchievementType (_Id) + 1;
	}
	
	private int AchievementType {
		get {
			return this._AchievementType;
		}
		set {
			// Work happens only when the value changes. The backing field starts at 0, which no
			// handled type equals, so the first valid call always applies.
			if (this._AchievementType != value) {
				this._AchievementType = value;
				
				// In each group, the first value shows the disabled texture and the second shows
				// the enabled texture with the effect child on. The third shows the enabled
				// texture with the child off. Values outside 1 to 15 are only logged.
				switch (value) {
				case 1:
					m_selfUITexture.mainTexture = m_Effect_1_disable;
					m_selfEffect.SetActive (false);
					break;
				case 2:
					m_selfUITexture.mainTexture = m_Effect_1_enable;
					m_selfEffect.SetActive (true);
					break;
				case 3:
					m_selfUITexture.mainTexture = m_Effect_1_enable;
					m_selfEffect.SetActive (false);
					break;
				case 4:
					m_selfUITexture.mainTexture = m_Effect_2_disable;
					m_selfEffect.SetActive (false);
					break;
				case 5:
					m_selfUITexture.mainTexture = m_Effect_2_enable;
					m_selfEffect.SetActive (true);
					break;
				case 6:
					m_selfUITexture.mainTexture = m_Effect_2_enable;
					m_selfEffect.SetActive (false);
					break;
				case 7:
					m_selfUITexture.mainTexture = m_Effect_3_disable;
					m_selfEffect.SetActive (false);
					break;
				case 8:
					m_selfUITexture.mainTexture = m_Effect_3_enable;
					m_selfEffect.SetActive (true);
					break;
				case 9:
					m_selfUITexture.mainTexture = m_Effect_3_enable;
					m_selfEffect.SetActive (false);
					break;
				case 10:
					m_selfUITexture.mainTexture = m_Effect_4_disable;
					m_selfEffect.SetActive (false);
					break;
				case 11:
					m_selfUITexture.mainTexture = m_Effect_4_enable;
					m_selfEffect.SetActive (true);
					break;
				case 12:
					m_selfUITexture.mainTexture = m_Effect_4_enable;
					m_selfEffect.gameObject.SetActive (false);
					break;
				case 13:
					m_selfUITexture.mainTexture = m_Effect_5_disable;
					m_selfEffect.SetActive (false);
					break;
				case 14:
					m_selfUITexture.mainTexture = m_Effect_5_enable;
					m_selfEffect.SetActive (true);
					break;
				case 15:
					m_selfUITexture.mainTexture = m_Effect_5_enable;
					m_selfEffect.SetActive (false);
					break;
				default:
					Debug.Log ("AchievementType error");
					break;
				}
				
			}
		}
	}
	
	
}
