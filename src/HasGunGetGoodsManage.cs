/*
 * Shows a gift pack that includes a gun. showGetGoods looks up pack 1 to 5, previews its gun,
 * fills up to three reward slots from the pack's non-zero amounts and switches to the preview
 * camera. back restores the saved camera and preview states, runs the optional end callback, hides
 * the parent panel and clears the player's gun-update flag.
 */
using UnityEngine;


public class HasGunGetGoodsManage : MonoBehaviour {
    public Camera m_falseCamera;
	public Camera m_trueCamera;
	public ShowGunControl m_control;
    public GameObject m_parent;
    public GameObject m_gunShow;
	public UILabel m_gunName;
	public UIPlaySound m_sound;
	private bool oldState;
	private bool old_state;
	public delegate void endFunction();
	public endFunction m_endCallBack;
    public GetGoodItem2[] m_goodsItems;
	void Start(){
		m_falseCamera.gameObject.SetActive(false);
		m_trueCamera.gameObject.SetActive(true);
		m_trueCamera.depth = 10;
	}
	public void back()
	{
		if (oldState)
		{
			m_falseCamera.gameObject.SetActive(true);
		}
		if (m_endCallBack != null)
		{
			m_endCallBack();
		}
        m_gunShow.SetActive(old_state);
		m_trueCamera.gameObject.SetActive(false);
        m_parent.SetActive(false);
		JFPlayerData.Instance.m_updateGun = false;
	}
    public void showGetGoods(int id){
		// Ids are 1-based; the pack table is indexed with id minus 1.
		if(id<1 || id >5){
			return;
		}
		oldState = m_falseCamera.gameObject.activeSelf;
        LiBaoData _libao = TSingleton<LiBaoDataManage>.Instance.m_liBaoData[id - 1];
        // Hides every slot first, so a pack with fewer rewards leaves no entries from an earlier
        // call.
        for (int i = 0; i < m_goodsItems.Length; i++)
        {
            m_goodsItems[i].gameObject.SetActive(false);
        }
		m_control.choseGun(_libao.getGunType()-1, _libao.getGunId()-1);
		PlayerGunStruct _gunStruct = JFPlayerData.Instance.getPlayerGunStruct(_libao.getGunType()-1, _libao.getGunId()-1);
		// If the player has no record of this gun, the method stops here, with the slots hidden
		// and the cameras not switched.
		if(_gunStruct==null) return;
		m_control.showGunUpdateSucEffect();
		m_gunName.text = TSingleton<GunDataManage>.Instance.getGun(_libao.getGunType()-1, _libao.getGunId()-1).m_gunName;
		
        // Slots fill in a fixed order: money, coin, bomb, bullet, time, target. At most three are
        // shown, so a pack with coin, bomb, time and target drops the target.
        int showIndex = 0;
		if(_libao.getMoney()>0&&showIndex<3){
            m_goodsItems[showIndex].gameObject.SetActive(true);
            // The label reads, for example, X100 for 100 money, and the icon is reward index 6.
            m_goodsItems[showIndex].setGoods("X"+_libao.getMoney(), GoodsList.getInstance.m_goodList[6]);
            showIndex++;
		}
		
		if(_libao.getCoin()>0 && showIndex < 3){
            m_goodsItems[showIndex].gameObject.SetActive(true);
            m_goodsItems[showIndex].setGoods("X" + _libao.getCoin(), GoodsList.getInstance.m_goodList[5]);
            showIndex++;
		}
		
		if(_libao.getBomb()>0 && showIndex < 3){
            m_goodsItems[showIndex].gameObject.SetActive(true);
            m_goodsItems[showIndex].setGoods("X" + _libao.getBomb(), GoodsList.getInstance.m_goodList[0]);
            showIndex++;
		}
		
		if(_libao.getBullt()>0 && showIndex < 3){
            m_goodsItems[showIndex].gameObject.SetActive(true);
            m_goodsItems[showIndex].setGoods("X" + _libao.getBullt(), GoodsList.getInstance.m_goodList[1]);
            showIndex++;
		}

		if(_libao.getTime()>0 && showIndex < 3){
            m_goodsItems[showIndex].gameObject.SetActive(true);
            m_goodsItems[showIndex].setGoods("X" + _libao.getTime(), GoodsList.getInstance.m_goodList[2]);
            showIndex++;
		}

		if(_libao.getTarget()>0 && showIndex < 3){
            m_goodsItems[showIndex].gameObject.SetActive(true);
            m_goodsItems[showIndex].setGoods("X" + _libao.getTarget(), GoodsList.getInstance.m_goodList[3]);
            showIndex++;
		}
        // The sound plays only when the saved audioMusic setting is 0.
        if (PlayerPrefs.GetInt("audioMusic") == 0)
        {
            m_sound.Play();
        }
		// Saved before the preview is forced on, so back can restore it.
		old_state=m_gunShow.activeSelf;
		m_gunShow.SetActive(true);
		m_falseCamera.gameObject.SetActive(false);
		m_trueCamera.gameObject.SetActive(true);
		m_trueCamera.depth = 10;
	}
}
