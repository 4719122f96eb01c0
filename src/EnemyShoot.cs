/*
 * Drives an enemy's gunfire by aiming a beam at a point two units in front of the MainCamera- or
 * Player-tagged transform. Update runs it one of two ways: in ordinary mode each m_isShooting
 * request runs Shoot once, and in snipe mode Shoot runs every frame while the flag stays set.
 * Start picks random aim offsets. caculateLiner moves the current offset m_vector between them
 * over m_shootTime and turns the enemy, and ShootEffect then casts a ray along that aim to place
 * the line and hit marker. The snipe interrupt flag and stopSnipeEffect reset the sweep.
 * shootEffect separately spawns a jittered bullet with muzzle flash and sound.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
	public float m_maxAttack = 10f;
	public float m_minAttack = 1f;

	public Transform handTransform;
 
    public BulletEffect gunShootEffect;
    /// <summary>
    /// 枪声音符
    /// </summary>
    public AudioClip gunShootAudio;
    private AudioSource selfAudioSource;

	public bool m_isShooting;

    private Light m_laserShotLight;
    private Transform m_playerTransform;

	/// <summary>
	/// Time of the last beam draw; in non-snipe mode Update hides the beam once m_shootLineTime has
	/// passed since it.
	/// </summary>
	private float backTime = 0;
    public float flashIntensity = 3f;
    public float fadeSpeed = 10f;
	private float m_shootLineTime = 0.7f;

    private Transform m_selfTransform;
    private LineRenderer lRenderer;
    public float scrollSpeed = 0.5f;
    public float pulseSpeed = 1.5f;
	public float noiseSize = 1;
	public float maxWidth = 0.5f;
	public float minWidth = 0.5f;
    float aniDir = 1;
    private GameObject _shootPoint;
    /// <summary>
    /// Replaced in Start by a fresh copy of the FshootPoint-tagged object, used as the marker at
    /// the beam's end.
    /// </summary>
    public GameObject shootPoint;
    private GameObject fShootPoint;

    public bool m_isSnipe = false;

    /// <summary>
    /// Start of the current aim sweep, as an offset from the point two units in front of
    /// m_playerTransform.
    /// </summary>
    private Vector3 m_randPoint;

    /// <summary>
    /// Current aim offset; caculateLiner moves it, and both the enemy's LookAt and the beam's ray
    /// add it to the aim point.
    /// </summary>
    private Vector3 m_vector;
    public float m_speed;

    public bool m_isEndShoot = false;
    public bool m_snipInterrupt = false;
    Enemy m_enemy;

    public float m_shootTime;
    /// <summary>
    /// Target of the first sweep phase, on the opposite side of m_randPoint on every axis.
    /// </summary>
    Vector3 m_randPointEnd;
    float m_culBackTime;
    /// <summary>
    /// Share of m_shootTime spent on the first sweep phase; 0.8 of a 2 s shot is 1.6 s.
    /// </summary>
    float m_speedN = 0.8f;
    /// <summary>
    /// Target of the second sweep phase, within 0.2 of the aim point on x and y.
    /// </summary>
    Vector3 m_randEndPoint;
    /// <summary>
    /// -1 marks the first-phase length as not yet computed; caculateLiner fills it once from
    /// m_shootTime.
    /// </summary>
    float t_upDown=-1;
    /// <summary>
    /// Set once the sweep start time is latched; stopSnipeEffect and an interrupt clear it so the
    /// next shooting frame latches again.
    /// </summary>
    private bool m_isbackTime;

    void Start()
    {
        selfAudioSource = GetComponent<AudioSource>();
        // If neither a MainCamera-tagged nor a Player-tagged object exists, m_playerTransform
        // stays null.
        GameObject t_obj = GameObject.FindGameObjectWithTag("MainCamera");
        if (t_obj == null)
        {
            t_obj = GameObject.FindGameObjectWithTag("Player");
        }
        if (t_obj != null)
        {
            m_playerTransform = t_obj.transform;
        }
       
        m_selfTransform = transform;
        _shootPoint = GameObject.FindGameObjectWithTag("shootPointers");
        fShootPoint = GameObject.FindGameObjectWithTag("FshootPoint");
        // Each enemy gets its own copy of the marker template, parented under the shootPointers
        // object.
        shootPoint = Instantiate(fShootPoint, transform.position, transform.rotation) as GameObject;
        shootPoint.transform.parent = _shootPoint.transform;

        m_enemy = GetComponent<Enemy>();
        lRenderer = GetComponentInChildren<LineRenderer>();

        // The int overload Random.Range(-10, 10) returns -10 to 9, so '> 0' holds for 9 of 20
        // values; the outer choice sets the sign of x, the inner one the sign of y, each magnitude
        // 0.5 to 1.5.
        if (Random.Range(-10, 10) > 0)
        {
            // For z the int overload Random.Range(-1, 1) yields only -1 or 0.
            if (Random.Range(-10, 10) > 0)
                m_randPoint = new Vector3(Random.Range(-1.5f, -0.5f), Random.Range(0.5f,1.5f), Random.Range(-1, 1));
            else
                m_randPoint = new Vector3(Random.Range(-1.5f, -0.5f), Random.Range(-1.5f, -0.5f), Random.Range(-1, 1));
        }
        else
        {
            if (Random.Range(-10, 10) > 0)
                m_randPoint = new Vector3(Random.Range(0.5f, 1.5f), Random.Range(-1.5f, -0.5f), Random.Range(-1, 1));
            else
                m_randPoint = new Vector3(Random.Range(0.5f, 1.5f), Random.Range(0.5f, 1.5f), Random.Range(-1, 1));
        }
        float x;
        float z;
        float y;
        // Each end component comes from the side opposite m_randPoint's sign, and z is never above
        // 0, so end z always lands in 0.5..1.0; e.g. m_randPoint (-1.2, 0.9, -1) gives end x in
        // 0.5..1.0 and y in -1.0..-0.5.
        if (m_randPoint.x > 0)
        {
            x=Random.Range(-1.0f, -0.5f);
        }
        else
        {
            x = Random.Range(0.5f, 1.0f);
        }
        if (m_randPoint.y > 0)
        {
            y = Random.Range(-1.0f, -0.5f);
        }
        else
        {
            y = Random.Range(0.5f, 1.0f);
        }
        if (m_randPoint.z > 0)
        {
            z = Random.Range(-1.0f, -0.5f);
        }
        else
        {
            z = Random.Range(0.5f, 1.0f);
        }
        
        m_randPointEnd = new Vector3(x,y,z);
        // The aim starts at the sweep's start point.
        m_vector = m_randPoint;
        if (shootPoint)
        {
            shootPoint.GetComponent<Renderer>().enabled = false;
        }
        m_randEndPoint = new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), 0);
    }

    void Update()
    {
        if (GameControl.getInstance.GameStatus == GameControl.enGameStatus.gameover) return;

        if (!m_isSnipe)
        {
            // Here m_isShooting is a one-shot request; clearing it first gives exactly one Shoot
            // per request.
            if (m_isShooting)
            {
                m_isShooting = false;
                Shoot();
            }
            // Hides the beam and marker m_shootLineTime (0.7 s) after the last draw.
            if (lRenderer && lRenderer.enabled && Time.time - backTime >= m_shootLineTime)
            {
                lRenderer.enabled = false;
                if (shootPoint)
                {
                    shootPoint.GetComponent<Renderer>().enabled = false;
                }
                backTime = Time.time;
            }
        }
        else
        {
            //改变了一次瞄准点，但是此时射击还没结束
            if (m_snipInterrupt)
            {
                m_snipInterrupt = false;
                m_isbackTime = false;
                lRenderer.enabled = false;
                if (shootPoint)
                {
                    shootPoint.GetComponent<Renderer>().enabled = false;
                }
                // Restarts the sweep from wherever the aim is now, toward a new point across from
                // it; with m_isbackTime cleared, the next shooting frame gives the sweep a new
                // time origin.
                m_randPoint = m_vector;
                float x;
                float z;
                float y;
                if (m_randPoint.x > 0)
                {
                    x = Random.Range(-1.0f, -0.5f);
                }
                else
                {
                    x = Random.Range(0.5f, 1.0f);
                }
                if (m_randPoint.y > 0)
                {
                    y = Random.Range(-1.0f, -0.5f);
                }
                else
                {
                    y = Random.Range(0.5f, 1.0f);
                }
                if (m_randPoint.z > 0)
                {
                    z = Random.Range(-1.0f, -0.5f);
                }
                else
                {
                    z = Random.Range(0.5f, 1.0f);
                }
                m_randPointEnd = new Vector3(x, y, z );
                m_vector = m_randPoint;
            }

            // m_culBackTime is latched at the first shooting frame of each sweep, and is the time
            // origin for the sweep in caculateLiner.
            if (m_isShooting == true&&!m_isbackTime)
            {
                m_culBackTime=Time.time;
                m_isbackTime = true;
            }
            // In snipe mode m_isShooting is not cleared here, so aim and beam update every frame
            // until stopSnipeEffect clears it.
            if (m_isShooting)
            {
                Shoot();
            }
            // m_isEndShoot is a one-shot request to end the snipe effects.
            if (m_isEndShoot)
            {
                m_isEndShoot = false;
                stopSnipeEffect();
            }

        }
    }
    /// <summary>
    /// 开枪之后火光
    /// </summary>
    public void shootEffect()
    {
        if (gunShootEffect != null)
        {
            gunShootEffect.Show();
        }
        if (PlayerPrefs.GetInt("audioMusic") == 0)//0 播放  1 不播放
        {
            if (gunShootAudio != null)
            {
                selfAudioSource.clip = gunShootAudio;
                selfAudioSource.Play();
            }
        }
        UIInputControl.getInstance.EnemyShootBlood(m_selfTransform); 
        // Each quaternion component of the enemy's rotation is offset by a random value between
        // -0.1 and 0.1 to scatter the bullet's heading.
        Quaternion t_rotation = new Quaternion(Random.Range(0.1f, -0.1f) + m_selfTransform.rotation.x, Random.Range(0.1f, -0.1f) + m_selfTransform.rotation.y,
            Random.Range(0.1f, -0.1f) + m_selfTransform.rotation.z, Random.Range(0.1f, -0.1f) + m_selfTransform.rotation.w);
        GameObject bulletObj = Instantiate(Gun.getInstance.m_Bullet_wei, handTransform.position, t_rotation) as GameObject;
        bulletObj.transform.parent = Gun.getInstance.m_BulletParent;
    }

    void Shoot()
    {
        // The aim is updated before the beam is drawn, so both use the same m_vector within a
        // frame.
        caculateLiner();
        ShootEffect();
    }
    //计算子弹射击方向
    void caculateLiner()
    {
        // Outside snipe mode, or with no positive shot duration, the aim offset is left as it is.
        if (!m_isSnipe)
        {
            return;
        }
        if (m_shootTime <= 0)
        {
            return;
        }
        // Computed on the first call only, so later changes to m_shootTime do not alter the
        // first-phase length.
        if (t_upDown == -1)
        {
            t_upDown = m_shootTime*m_speedN;
        }
        // Example with m_shootTime 2: t_upDown is 1.6, so 0.8 s into the sweep t_p is 0.5 and the
        // aim sits halfway from m_randPoint to m_randPointEnd.
        float t_culTime = Time.time - m_culBackTime;
        if (t_culTime <= t_upDown)
        {
           
                float t_p = t_culTime / t_upDown;
                if (t_p > 1)
                {
                    t_p = 1;
                }
                m_vector = Vector3.Lerp(m_randPoint, m_randPointEnd, t_p);
            
        }
        else
        {
            // With m_shootTime 2, the remaining 0.4 s times 0.9 gives 0.36 s; each frame lerps
            // from the current m_vector, so the aim eases toward m_randEndPoint and sits on it
            // from 1.96 s on.
            float t_p = (t_culTime - t_upDown) / ((m_shootTime - t_upDown) * 0.9f);
            if (t_p > 1)
            {
                t_p = 1;
            }
            m_vector = Vector3.Lerp(m_vector, m_randEndPoint, t_p);
        }
       
       // The enemy faces a point two units in front of the target, shifted by the aim offset.
       m_selfTransform.LookAt(m_playerTransform.position + m_playerTransform.forward*2 + m_vector);
    }
    /// <summary>
    /// 枪射击时的效果
    ///产生光弹
    /// </summary>
    void ShootEffect()
    {
        // Only SnipeEnemy types draw a beam.
        if (m_enemy.m_enemyType != EnemyTypeEnum.SnipeEnemy) return;
        lRenderer.enabled = false;
        if (m_enemy.m_enemyType == EnemyTypeEnum.SnipeEnemy)
        {
            lRenderer.enabled = true;
        }
        // Scrolls this object's main texture and its _NoiseTex in opposite directions to animate
        // the beam.
        GetComponent<Renderer>().material.mainTextureOffset += new Vector2(Time.deltaTime * aniDir * scrollSpeed, 0);
        GetComponent<Renderer>().material.SetTextureOffset("_NoiseTex", new Vector2(-Time.time * aniDir * scrollSpeed, 0));

		// PingPong runs 0 to 1 and back; raising it to at least minWidth and scaling by maxWidth
		// gives widths of 0.25 to 0.5 when both are 0.5 (0.8 becomes 0.4).
		float width = Mathf.PingPong(Time.time * pulseSpeed, 1);
		width = Mathf.Max(minWidth,width) * maxWidth;
        lRenderer.SetWidth(width, (width));
		
        lRenderer.SetPosition(0, handTransform.position);
        RaycastHit hit;
        // Direction from the hand toward the same shifted aim point the enemy was turned to.
        Vector3 lookPoint = m_playerTransform.position + m_playerTransform.forward*2 - handTransform.position + m_vector;
        lookPoint = lookPoint.normalized;
        // The ray starts two units out from the hand, so colliders nearer than that are not hit;
        // on a miss hit.transform stays null.
        Physics.Raycast(handTransform.position + lookPoint * 2, lookPoint, out hit);
        if (hit.transform)
        {
            lRenderer.SetPosition(1, hit.point);
			// Tiling grows with beam length at 0.1 per unit, so a 30-unit hit gives 3.
			GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f*hit.distance,GetComponent<Renderer>().material.mainTextureScale.y);
			GetComponent<Renderer>().material.SetTextureScale("_NoiseTex", new Vector2(0.1f*hit.distance * noiseSize,noiseSize));
            // The marker is shown at the hit point, turned by the hit normal and then toward the
            // hit object.
            if (shootPoint)
            {
                shootPoint.GetComponent<Renderer>().enabled = true;
                shootPoint.transform.position = hit.point;
                shootPoint.transform.rotation = Quaternion.LookRotation(hit.normal, m_selfTransform.up);
                shootPoint.transform.LookAt(hit.transform);
            }
           
        }
        else
        {
            if (shootPoint)
            {
                shootPoint.GetComponent<Renderer>().enabled = false;
            }
            float maxHitDis = 200f;
            // With no hit, the endpoint is 200 units from the hand along the aim the ray took.
            lRenderer.SetPosition(1, handTransform.position + lookPoint * maxHitDis);
			GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f*maxHitDis,GetComponent<Renderer>().material.mainTextureScale.y);
			GetComponent<Renderer>().material.SetTextureScale("_NoiseTex", new Vector2(0.1f*maxHitDis * noiseSize,noiseSize));
        }
         
        // Records the draw time that Update uses to hide the beam later.
        backTime = Time.time;
    }
    /// <summary>
    /// 定点狙击的情况下敌人死亡的状态
    /// </summary>
    public void stopSnipeEffect()
    {
        // Clearing m_isbackTime lets the next snipe shot latch a fresh start time; the sweep
        // points are kept.
        lRenderer.enabled = false;
        if (shootPoint)
        {
            shootPoint.GetComponent<Renderer>().enabled = false;
        }
        m_isShooting = false;
        m_isbackTime = false;
    }
}
