/*
 * Settings panel that mirrors four PlayerPrefs flags (background music, sound, effect, auto-aim)
 * as paired normal and greyed objects, plus a sensitivity slider. Start reads each flag and the
 * ratio, showing the normal object when background music, sound or effect is 0 and when auto-aim
 * is 1. Each click handler flips its flag, swaps the pair and writes the flag back. close runs the
 * optional callback, saves three flags again and hides the parent.
 */
using UnityEngine;

public class SettingManage : MonoBehaviour {

	public GameObject m_parent;
	
	public GameObject m_effect;
	
	public GameObject m_effect_hui;
	
	public GameObject m_music;
	
	public GameObject m_music_hui;
	
	public GameObject m_bg;
	
	public GameObject m_bg_hui;

	public GameObject m_aim;

	public GameObject m_aim_hui;

	public UILabel m_UserIDLabel;
	
	/// <summary>
	/// Cached flags mirror PlayerPrefs; click handlers toggle them between 0 and 1.
	/// </summary>
	int m_bgMusic;
	
	int m_audioMusic;
	
	int m_eff;

	int m_autoAim;

	// Use this for initialization
	void Start () {
		try{
			m_bgMusic = PlayerPrefs.GetInt("bgMusic");
		}catch (System.Exception){
			m_bgMusic = 0;
		}
		
		try{
			m_audioMusic = PlayerPrefs.GetInt("audioMusic");
		}catch (System.Exception){
			m_audioMusic = 0;
		}
		
		try{
			m_eff = PlayerPrefs.GetInt("effect");
		}catch (System.Exception){
			m_eff = 1;
		}

		// Auto-aim defaults to 1 and is written on first run; the other keys read 0 when missing.
		try{
			if(! PlayerPrefs.HasKey("autoAim"))
			{
				PlayerPrefs.SetInt("autoAim",1);
				m_autoAim = 1;
			}
			else
				m_autoAim = PlayerPrefs.GetInt("autoAim");
		}catch (System.Exception){
			m_autoAim = 1;
		}

		if(m_bgMusic == 0){
			m_bg.SetActive(true);
			m_bg_hui.SetActive(false);
		}else{
			m_bg.SetActive(false);
			m_bg_hui.SetActive(true);
		}
		
		if(m_audioMusic == 0){
			m_music.SetActive(true);
			m_music_hui.SetActive(false);
		}else{
			m_music.SetActive(false);
			m_music_hui.SetActive(true);
		}
		
		if(m_eff == 0){
			m_effect.SetActive(true);
			m_effect_hui.SetActive(false);
		}else{
			m_effect.SetActive(false);
			m_effect_hui.SetActive(true);
		}

		//自动瞄准
		if(m_autoAim == 1){
			m_aim.SetActive(true);
			m_aim_hui.SetActive(false);
		}else{
			m_aim.SetActive(false);
			m_aim_hui.SetActive(true);
		}
		//userID
		m_UserIDLabel.text = JFPlayerData.Instance.getUserID().ToString();

		// Ratio defaults to 5 and is stored on first run; slider position is ratio × 0.1, e.g. 5
		// gives 0.5.
		if(PlayerPrefs.HasKey("RatioValue"))
			m_nRatioValue = PlayerPrefs.GetInt("RatioValue");
		else
			PlayerPrefs.SetInt("RatioValue", m_nRatioValue);
		
		m_slider.value = m_nRatioValue * 0.1f;

		m_RatioLabel.text = m_nRatioValue.ToString();
	}
	
	public void clickYXMusic(){
		if(m_audioMusic == 0){
			m_music.SetActive(false);
			m_music_hui.SetActive(true);
			m_audioMusic = 1;
		}else{
			m_music.SetActive(true);
			m_music_hui.SetActive(false);
			m_audioMusic = 0;
		}
		
		PlayerPrefs.SetInt("audioMusic",m_audioMusic);
	}
	
	public void clickBGMusic(){
		if(m_bgMusic == 0){
			m_bg.SetActive(false);
			m_bg_hui.SetActive(true);
			m_bgMusic = 1;
		}else{
			m_bg.SetActive(true);
			m_bg_hui.SetActive(false);
			m_bgMusic = 0;
		}
		
		PlayerPrefs.SetInt("bgMusic",m_bgMusic);
		
		UISwitchInputControl.getInstance.BgAudioInit();
	}
	
	public void clickEffect(){
		if(m_eff == 0){
			m_effect.SetActive(false);
			m_effect_hui.SetActive(true);
			m_eff = 1;
		}else{
			m_effect.SetActive(true);
			m_effect_hui.SetActive(false);
			m_eff = 0;
		}
		
		PlayerPrefs.SetInt("effect",m_eff);
	}

	//自动瞄准
	public void clickAutoAim(){
		if(m_autoAim == 0){
			m_aim.SetActive(true);
			m_aim_hui.SetActive(false);
			m_autoAim = 1;
		}else{
			m_aim.SetActive(false);
			m_aim_hui.SetActive(true);
			m_autoAim = 0;
		}
		
		PlayerPrefs.SetInt("autoAim",m_autoAim);
	}
	
	public delegate void endFunction();
	
	/// <summary>
	/// Optional; invoked by close before the settings are re-saved.
	/// </summary>
	public endFunction m_endCallBack;
	
	public void close(){
		if (m_endCallBack != null) {
			m_endCallBack();
		}
		PlayerPrefs.SetInt( "audioMusic", m_audioMusic );
        PlayerPrefs.SetInt("bgMusic", m_bgMusic);        
		PlayerPrefs.SetInt("effect",m_eff);
		m_parent.SetActive(false);
	}

	//改键位灵敏度（设置页面）
	public UILabel m_RatioLabel;
	public UISlider m_slider;
	private int m_nRatioValue = 5;
	private int _nFirst = 0;
	public void clickTouchRatio()
	{
		//第一次初始化
		if(_nFirst < 2){
			_nFirst++;
			m_slider.value = m_nRatioValue * 0.1f;
			return;
		}
		// Slider 0..1 maps to 0..10 by truncation, e.g. 0.68 gives 6; only a changed value is
		// labelled and saved.
		int nSliderValue =  (int)( m_slider.value * 10 );
		if(m_nRatioValue != nSliderValue){
			m_nRatioValue = nSliderValue;
			m_RatioLabel.text = m_nRatioValue.ToString();
			PlayerPrefs.SetInt("RatioValue", m_nRatioValue);
		}
	}
	public void MoreGame_Item()
	{
		if("SANWANG".Equals("DIANXIN") && "SANWANG".Equals("DIANXIN"))
		{	try{
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call("moreGame");
		}catch(System.Exception ex){
			Debug.Log(ex);
		}
		}
	}
}
