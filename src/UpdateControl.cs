/*
 * Front for the gun upgrade screen. It forwards gun and attribute changes to StarManage and
 * UpdateAttrManage, plays the star animations and the sound, and counts upgrades toward a video
 * prompt in Global.
 */
using UnityEngine;

public class UpdateControl : MonoBehaviour {

    public StarManage m_starMan;
    public UpdateAttrManage m_updateAttr;
    public UIPlaySound m_sound;
    public UpdateAnimation m_updateAnima;
    // 综合升级时显示的金币数量
    public UILabel m_AllUpdateCoinLabel;

	
//    切换相关的UI属性
	// 切换升级星空
    public void changeStar(int gunType, int gunId) {
        m_starMan.changeStar(gunType, gunId);
    }
	// 切换属性界面数值
    public void changeAttr(int gunType, int gunId, int attrId) {
        m_updateAttr.changeInfo(gunType, gunId, attrId);
    }
    // 切换综合升级金币的数值
    public void changeAllAttr(int gunType, int gunId)
    {
        PlayerGunStruct gun = JFPlayerData.Instance.getPlayerGunStruct(gunType, gunId);
        m_AllUpdateCoinLabel.text = gun.UpdateAllCoin.ToString();
    }
	
	/// <summary>
	/// Counts only when Global.LvUpCountOfVidie is positive. When the count reaches it, the count
	/// resets to 0 and Global.isVideoUp is set; with 3, every third call sets the flag.
	/// </summary>
	public void CanLvUpOfVideo()
	{
		if(Global.LvUpCountOfVidie > 0)
		{
			Global.lvUPCount ++;
			if (Global.lvUPCount == Global.LvUpCountOfVidie)
			{
				Global.lvUPCount = 0;
				Global.isVideoUp = true;
                Debug.LogError("LvUpCountOfVidie" + Global.LvUpCountOfVidie);
			}
		}
	}
	
//  播放相关的效果  升级星空升级动画、界面的升级音效、升级时的切换效果
    public void starLevelUp(int gunType, int gunId, int attrId) {
		
		// Counted before the gun checks, so calls that return early still count.
		CanLvUpOfVideo();
        PlayerGunStruct gun = JFPlayerData.Instance.getPlayerGunStruct(gunType, gunId);
        if (gun == null) {
            return;
        }
        // No star animation while the attribute's timer is positive.
        if (gun.getAttrButeTime((EnumUpdateAttribute)attrId) > 0) {// 处于CD时间中
            return;
        }
        m_starMan.m_updateStar[attrId].LevelUpStar(gun.getAttrButeLevel((EnumUpdateAttribute)attrId));
    }
    // 播放升级动画
    public void starAllLevelUp(int gunType, int gunId, int attrId)
    {
        PlayerGunStruct gun = JFPlayerData.Instance.getPlayerGunStruct(gunType, gunId);
        if (gun == null)
        {
            return;
        }
        if (gun.getAttrButeTime((EnumUpdateAttribute)attrId) > 0)
        {// 处于CD时间中
            return;
        }
        m_starMan.m_updateStar[attrId].LevelUpAllStar();
    }
	// 播放音乐
    public void playUpdateMusic() {
        // Plays only when the saved "audioMusic" value is 0, which is also what PlayerPrefs.GetInt
        // returns when the key was never saved.
        if (PlayerPrefs.GetInt("audioMusic") == 0) {
            m_sound.Play();
        }
    }
	
	public void clearAnima()
	{
        m_updateAnima.ClearAnima();
	}
}
