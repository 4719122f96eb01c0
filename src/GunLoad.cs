/*
 * Shows the reload countdown. After setLoad, six bullet icons appear one at a time across the
 * reload time, the holder turns 60 degrees per bullet, and a label counts down whole seconds. It
 * runs on realtimeSinceStartup, so time scale does not change its pace, and it hides itself 0.2 s
 * after the reload ends.
 */
using UnityEngine;

/// <summary>
/// 枪换子弹时间 
/// 
/// </summary>
public class GunLoad : MonoBehaviour
{
    public UILabel m_timeLabel;

    public Transform m_loadTransform;

    public GameObject[] m_LoadTextures = new GameObject[6];

    private Vector3 m_RotVec = new Vector3(0f, 0f, 60f);

    private Vector3 m_BulletScale = new Vector3(0.8f, 0.8f, 0.8f);

    private Vector3 m_BulletStartScale = Vector3.one;

    private float _deltaTime;

    private float _timeAtLastFrame;

    private int nRotNum;

    private int nRotZNum;

    private float m_loadTime;

    private bool _isLoad;

    private bool _overLoad;

    private float m_addLoadTime;

    private float _addLoadTime;

    private void Start()
    {
        // Hidden until setLoad activates it, so Update does not run in between.
        base.gameObject.SetActive(false);
        foreach (GameObject gameObject in this.m_LoadTextures)
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (_isLoad)
        {
            _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
            _timeAtLastFrame = Time.realtimeSinceStartup;
            if (m_loadTime <= Time.realtimeSinceStartup)
            {
                _isLoad = false;
                _overLoad = true;
                BulletCheckIn();
                return;
            }
            else
            {
                // Whole seconds left, rounded up: 2.3 s left shows 3.
                this.m_timeLabel.text = ((int)(m_loadTime - Time.realtimeSinceStartup) + 1).ToString();
                // A new bullet appears each time another sixth of the reload time has built up, up
                // to six; subtracting instead of zeroing keeps any overshoot for the next
                // interval.
                if (_addLoadTime >= m_addLoadTime && nRotNum < 6)
                {
                    _addLoadTime -= m_addLoadTime;
                    BulletCheckIn();
                    nRotNum++;
                }
                else if (_addLoadTime >= 0.1f && nRotZNum != nRotNum && nRotNum > 0)
                {
                    // At least 0.1 s after a new bullet, the holder turns once by 60 degrees,
                    // finishing 0.2 s before the next bullet is due.
                    nRotZNum = nRotNum;
                    TweenRotation.Begin(m_loadTransform.gameObject, m_addLoadTime - 0.2f, Quaternion.Euler(m_loadTransform.eulerAngles + m_RotVec));
                }
            }
            _addLoadTime += _deltaTime;
        }
        else if (_overLoad && m_loadTime + 0.2f < Time.realtimeSinceStartup)
        {
            _overLoad = false;
            LoadOver();
        }
    }

    private void LoadOver()
    {
        nRotNum = 0;
        nRotZNum = 0;
        foreach (GameObject gameObject in m_LoadTextures)
        {
            gameObject.SetActive(false);
        }
        m_loadTransform.localRotation = Quaternion.Euler(Vector3.zero);
        base.gameObject.SetActive(false);
    }

    private void BulletCheckIn()
    {
        m_LoadTextures[nRotNum].transform.localScale = m_BulletStartScale;
        m_LoadTextures[nRotNum].SetActive(true);
        TweenScale.Begin(m_LoadTextures[nRotNum], 0.05f, m_BulletScale);
    }

    /// <summary>
    /// Starts a countdown of time seconds; 3 gives a bullet every 0.5 s. A finished countdown still
    /// waiting for cleanup is reset first.
    /// </summary>
    public void setLoad(float time)
    {
        if (this._overLoad)
        {
            LoadOver();
        }
        this.m_addLoadTime = time / 6f;
        this._addLoadTime = 0f;
        this._timeAtLastFrame = Time.realtimeSinceStartup;
        this.m_loadTime = Time.realtimeSinceStartup + time;
        base.gameObject.SetActive(true);
        this._isLoad = true;
        this._overLoad = false;
    }
}
