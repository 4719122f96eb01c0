/*
 * Drives two prop visuals chosen by a status code. Code 1 shows a background texture tinted with
 * _Color_1 whose alpha pulses. Code 2 makes Update spawn particles from this object's position.
 * closeEffect with the same code stops the matching visual, and other codes do nothing.
 */
using UnityEngine;

public class PropEffect : MonoBehaviour
{
    private Vector3 m_StartScaleVec = Vector3.one;
    public GameObject m_PropTiaoObj;
    //NGUI中使用
    public UITexture m_PropDiTexture;
    Color _Color_1 = new Color(167f / 255f, 100f / 255f, 0f / 255f, 1.0f);
    Color _Color_2 = new Color(11f / 255f, 125f / 255f, 193f / 255f, 0.0f);
    bool _isOpenEffect = false;
    float _startTime = 0f;
    Color _selfColor;

    void Update()
    {
        // Spawning stops while Time.timeScale is 0, but the spacing uses real time, giving one
        // particle every 0.1 s.
        if (_isOpenEffect && Time.timeScale > 0f)
        {
            if (_startTime < Time.realtimeSinceStartup)
            {
                _startTime = Time.realtimeSinceStartup + 0.1f;
                GameObject obj = Instantiate(m_PropTiaoObj, this.transform.position, Quaternion.identity) as GameObject;

                obj.transform.parent = UIInputControl.getInstance.m_UISignsParent;

                obj.transform.localScale = m_StartScaleVec;
                // Each particle gets a random roll. It fades toward full alpha over 1 s and heads
                // 2000 units along its rotated up direction over 4 s, but it is destroyed after
                // 0.7 s, so only part of that path is shown.
                obj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, UnityEngine.Random.Range(0, 360)));
                obj.GetComponent<UITexture>().color = this._selfColor;
                TweenAlpha.Begin(obj, 1.0f, 1.0f);
                TweenPosition.Begin(obj, 4f, obj.transform.localPosition + obj.transform.up * 2000f);
                Destroy(obj, 0.7f);
            }
        }

    }

    public void openEffect(int nStatus)
    {
        if (1 == nStatus)
        {
            m_PropDiTexture.gameObject.SetActive(true);
            m_PropDiTexture.color = _Color_1;
            TweenAlpha myTween = TweenAlpha.Begin(m_PropDiTexture.gameObject, 1.0f, 0.01f);
            // PingPong keeps the texture fading between full alpha and 0.01 until closeEffect(1)
            // deactivates it.
            myTween.style = UITweener.Style.PingPong;
        }
        else if (2 == nStatus)
        {
            _selfColor = _Color_2;
            // Alpha starts at 0, so each particle fades in from invisible.
            _selfColor.a = 0f;
            _startTime = Time.realtimeSinceStartup;
            _isOpenEffect = true;


        }

    }

    public void closeEffect(int nStatus)
    {
        if (1 == nStatus)
        {
            m_PropDiTexture.gameObject.SetActive(false);

        }
        else if (2 == nStatus)
        {
            _isOpenEffect = false;
        }
    }
}
