/*
 * Plays a motorbike's run modes and, once it is killed, carries it through a short crash run
 * before handing its rider back to the enemy group. setMotoDeath picks how the crash starts from
 * the current run mode and either adds physics or swaps in wreck textures; Update then eases speed
 * up and down while the bike spins, and finally calls motoStop. A collision after death ends the
 * run early and triggers the explosion.
 */
using UnityEngine;

public class EnemyMoto : MonoBehaviour
{
	public GameObject m_enemyParent;
	
	public GameObject m_enemy;
	public Enemy m_enmy_en;
	public GameObject m_enemyAllParent;
	public Enemy m_enemy_parent;
	public Animator m_animator;
	private int type = 0;
	private float m_time = 0f;
	private float m_speedTime;
	private float m_speed = 2f;
	private bool m_ismove = false;
	private bool m_isdeath = false;
	private float m_angle;
	private float m_angleTime = 1f;
	private float m_angledes = 1f;
	private EnemyBomb m_bomb;
	
	public AudioClip m_SlowAudio;
    public AudioClip m_QuickAudio;
	public AudioSource m_AudioSource;
	
	public Renderer[] m_motoRenderers;
	public Texture m_BadMotoTexture;

	public Renderer m_qiRenderer;
	public Texture m_qiTexture;
	
	private float addspeedTime = 0.08f;
	private float normalspeedTime = 1.2f;
	private float subspeedTime = 2f;
	
	private float _deltaTime = 0f;
	private float _timeAtLastFrame = 0.0f;
	private float speedNow = 0f;
	
	void Start()
	{
		m_animator = GetComponent<Animator>();
		m_bomb = GetComponent<EnemyBomb>();
		// 0.08 + 1.2 + 2 = 3.28 seconds, the full length of the crash run.
		m_speedTime = addspeedTime+normalspeedTime+subspeedTime;
		m_enemyParent.SetActive(false);
		
		// GetInt returns 0 when the key is unset, so sound plays unless that setting has been
		// changed.
		if(PlayerPrefs.GetInt("audioMusic") == 0)
		{
            m_AudioSource.clip = m_SlowAudio;
            m_AudioSource.loop = true;
            m_AudioSource.volume = 0.1f;
            m_AudioSource.Play();
		}
	}
		
	public void setRunFast()
	{
        m_animator.SetInteger("runtype", 1);
        type = 1;

        if (PlayerPrefs.GetInt("audioMusic") == 0)
        {
            m_AudioSource.clip = m_QuickAudio;
            m_AudioSource.loop = true;
            m_AudioSource.volume = 1f;
            m_AudioSource.Play();
        }
	}
	
	public void setRunSlow()
	{
        m_animator.SetInteger("runtype", 0);
        type = 0;
	}
	
	public void setRunStop()
	{
		m_animator.SetInteger("runtype", 2);
		type = 2;

        if (PlayerPrefs.GetInt("audioMusic") == 0)
        {
            m_AudioSource.Pause();
        }
	}
	
	public void setMotoDeath(int hitType = 0)
	{
        if (PlayerPrefs.GetInt("audioMusic") == 0)
        {
            m_AudioSource.Pause();
        }
		switch(type)
		{
			case 0:
			{
				m_ismove = true;
				m_speed = 2f;
				break;
			}
			
			case 1:
			{
				m_speed = 2f;
				m_ismove = true;
				break;
			}
			case 2:
			{
				// A stopped bike starts at the end of the run, so the next Update goes straight to
				// motoStop.
				m_time = m_speedTime;
				m_ismove = true;
				break;
			}
		}
		m_angle = Random.Range(0.0f,180.0f);
		m_isdeath = true;
		
		if(hitType != 3)
		{
			// Other hits hand the fall to physics; hit type 3 adds no Rigidbody and shows the
			// wreck textures at once.
			gameObject.AddComponent<Rigidbody>();
		}
		else
		{
			Material newcollector = new Material(Shader.Find("Self-Illumin/Diffuse"));
			
			for(int i=0;i<m_motoRenderers.Length;i++)
			{
				m_motoRenderers[i].material.shader = newcollector.shader;
				m_motoRenderers[i].material.mainTexture = m_BadMotoTexture;
			}
			
			m_qiRenderer.material.shader = newcollector.shader;
			m_qiRenderer.material.mainTexture = m_qiTexture;
		}
		
		// The integer overload returns -1 or 0, so each spin direction has an even chance.
		if(Random.Range(-1,1) >= 0)
		{
			m_angledes = 1f;
		}
		else
		{
			m_angledes = -1f;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		// Collisions before death, or with objects tagged SceneDi, are ignored; otherwise the run
		// ends on the next Update.
		if( !m_isdeath || collision.collider.tag == "SceneDi")
		{return;}
		m_time = m_speedTime;
		m_bomb.Explode(transform,true);
		
		Material newCollector = new Material(Shader.Find("Self-Illumin/Diffuse"));	
		for(int i=0;i<m_motoRenderers.Length;i++)
		{
			m_motoRenderers[i].material.shader = newCollector.shader;
			m_motoRenderers[i].material.mainTexture = m_BadMotoTexture;
		}
		
		m_qiRenderer.material.shader = newCollector.shader;
		m_qiRenderer.material.mainTexture = m_qiTexture;
	}

	private void motoStop()
	{
		setRunStop();
		// A rider still alive is moved under the shared enemy parent and told to run off.
		if(m_enemy && m_enmy_en.m_enemyHealth.Blood > 0)
		{
			m_enemy.transform.parent = m_enemyAllParent.transform;
			m_enmy_en.dorunOutOf();
		}
		
		if(m_enemy_parent)
		{
			m_enemy_parent.m_enemyHealth.m_motoStop = true;
		}
	}
	
	void Update () 
	{
		// This real-time delta ignores the time scale; it drives the slow-down, the spin and
		// m_time, while the speed-up uses Time.deltaTime.
		_deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
		_timeAtLastFrame = Time.realtimeSinceStartup;
		
		if(m_ismove)
		{
			if(m_time >= m_speedTime)
			{
				motoStop();
				m_ismove = false;
				return;
			}
			// Speed climbs by frame time and is held near 0.08 until m_time passes 0.08 + 1.2 =
			// 1.28; then it drops by 0.08 / 2 = 0.04 per second, reaching 0 after 2 seconds. Each
			// frame moves speedNow times m_speed, so about 0.16 units at most.
			if(speedNow > addspeedTime)
			{
				speedNow = addspeedTime;
			}
			else if(m_time - addspeedTime < normalspeedTime)
			{
				speedNow += Time.deltaTime;	
			}
			else 
			{	
				 speedNow -= addspeedTime/subspeedTime*_deltaTime;
				 if(speedNow <= 0f)
				 {
				 	speedNow = 0f;
				 }
			}
			transform.Translate(transform.forward * speedNow*m_speed, Space.World);
			
			if(m_time < m_angleTime)
			{
				// Over the first second the bike turns about m_angle degrees in total around the
				// up axis, in the chosen direction.
				transform.Rotate(new Vector3(0f, m_angledes, 0f), m_angle/m_angleTime*_deltaTime);	
			}
			
			m_time += _deltaTime;
		}
	}
}
