/*
 * A popup that shows one of three layouts chosen by setInfo and hands button presses to delegates
 * set by its caller. It closes itself when a touch lands anywhere except its own button or the
 * main and other buttons. setInfo subscribes to the EasyTouch touch-down event, and disabling or
 * destroying the object removes that handler, so each show and hide pairs one subscription with
 * one unsubscribe. On its first Update it moves to twice its own texture height above its parent's
 * origin, and later setInfo calls restore that position.
 */
using UnityEngine;

public class AttrTishiManage : MonoBehaviour {
    public UITexture m_button_zi;
    public UILabel m_info;
    public UILabel m_info_1;
    public int clickId;
    public EnterAttrUpdateManage m_attrMan;
    public Texture[] m_tex;
    public GameObject m_button;
    public GameObject m_obj1;
    public GameObject m_obj2;
    public GameObject m_obj;
    public UILabel m_labText;
    public GameObject m_main;
    public GameObject m_other;
    public delegate void btnClick();
    public btnClick m_btnClick;
    public delegate void toMain();
    public delegate void toOther();
    public toMain m_btn_tomain;
    public toOther m_btn_toOther;
    void OnDisable() {
        UnsubscribeEvent();
    }

    void OnDestroy() {
        UnsubscribeEvent();
    }

    private void subscribeEvent() {
        EasyTouch.On_TouchDown += On_TouchDown;
    }

    private void UnsubscribeEvent() {
        EasyTouch.On_TouchDown -= On_TouchDown;
    }

    /// <summary>
    /// Any touch-down whose hovered UI object is not one of the three buttons hides the popup.
    /// Through OnDisable, that also removes this handler.
    /// </summary>
    private void On_TouchDown(Gesture gesture) {
        if (UICamera.hoveredObject == m_button || UICamera.hoveredObject == m_main || UICamera.hoveredObject == m_other) {
        } else {
            this.gameObject.SetActive(false);
        }
    }

    private bool _isFirstInit = false;
    void Update() {
        if (!_isFirstInit) {
            _isFirstInit = true;
            // Example: a texture 100 high gives a local position of (0, 200, 0). The value is
            // cached so setInfo can restore it after the first frame.
            selfPos = new Vector3(0, GetComponent<UITexture>().height * 2, 0);
            this.transform.localPosition = selfPos;
        }
    }

    private Vector3 selfPos;
    /// <summary>
    /// t_full picks the layout. 0 shows text only in m_info_1 with the button hidden. 1 shows the
    /// button with texture m_tex[id] and stores t_btnClick, so id must index m_tex. Any other value
    /// shows m_obj2 with the text in m_labText.
    /// </summary>
    public void setInfo(int id, string tex, btnClick t_btnClick, int t_full) {
        if (t_full == 0) {
            m_obj.SetActive(true);
            m_obj1.SetActive(false);
            m_obj2.SetActive(false);
            m_info_1.gameObject.SetActive(true);
            m_button.gameObject.SetActive(false);
            m_info_1.text = tex;
        } else if (t_full == 1) {
            m_obj.SetActive(false);
            m_obj1.SetActive(true);
            m_obj2.SetActive(false);
            m_info_1.gameObject.SetActive(false);
            m_button.gameObject.SetActive(true);
            m_btnClick = t_btnClick;
            m_info.text = tex;
            m_button_zi.mainTexture = m_tex[id];
        } else {
            m_obj.SetActive(false);
            m_obj1.SetActive(false);
            m_obj2.SetActive(true);
            m_labText.text = tex;
        }
        subscribeEvent();
        // Before the first Update has run, the position is left for Update to set.
        if (_isFirstInit) {
            this.transform.localPosition = selfPos;
        }
    }

    /// <summary>
    /// Passes clickId to the attribute manager and raises its m_jud flag, then hides the popup and
    /// invokes the stored callback. m_btnClick is assigned only by setInfo with t_full 1.
    /// </summary>
    public void click() {
        if (m_attrMan != null) {
            m_attrMan.clickId = this.clickId;
            m_attrMan.m_jud = true;
        }
        this.gameObject.SetActive(false);
        m_btnClick();
    }

    public void equipMain() {
        this.gameObject.SetActive(false);
        m_btn_tomain();
    }

    public void equipOther() {
        this.gameObject.SetActive(false);
        m_btn_toOther();
    }
}
