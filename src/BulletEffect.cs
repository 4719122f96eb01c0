/*
 * Fades a bullet-hit sprite: Shoot or Show sets its tint alpha to 0.5, and Update lowers it each
 * frame and writes it to the material's _TintColor, unless ForceShow holds it visible.
 */
using UnityEngine;

public class BulletEffect : MonoBehaviour
{
    protected bool m_ForceShow = false;
    public float FadeSpeed
    {
        get
        {
            return m_FadeSpeed;
        }
        set
        {
            m_FadeSpeed = value;
        }
    }

    public bool ForceShow
    {
        get
        {
            return m_ForceShow;
        }
        set
        {
            m_ForceShow = value;
        }
    }

    protected Transform m_Transform;
    protected float m_FadeSpeed = 0.075f;
    public float m_StartFadeSpeed = 0.075f;
    protected Color m_Color = new Color(1, 1, 1, 0);

	private float m_TimeScale;

    void Awake()
    {
        m_Transform = transform;
        m_Color = GetComponent<Renderer>().material.GetColor("_TintColor");
        m_Color.a = 0f;
        m_ForceShow = false;
    }

	void Update()
	{

        if (m_ForceShow)
            Show();
		else
		if(Time.timeScale == 0)
		{
			if(m_Color.a > 0)
				m_Color.a -= m_FadeSpeed * m_TimeScale;
			m_TimeScale += 0.001f;
		}
		else if (m_Color.a > 0)
			m_Color.a -= m_FadeSpeed * (Time.deltaTime * 60);

        GetComponent<Renderer>().material.SetColor("_TintColor", m_Color);
	}

	public void Show(){
		//Show the bullethit sprite
		m_Color.a = 0.5f;
    }

	public void Shoot(){
		// The int overload of Random.Range gives a whole-degree roll from 0 to 359.
		m_Transform.Rotate(0,0,Random.Range(0,360));
		m_Color.a = 0.5f;
		return;
		
	}
}
