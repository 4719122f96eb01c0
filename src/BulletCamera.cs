/*
 * Runs a slow-motion follow camera for a shot. shoot takes up to three bullet objects and the
 * ordered list of hit points, freezes game time and hides the main and gun cameras. After that,
 * Update drives three stages: shootUpdate flies the bullets along precomputed waypoints by frame
 * count until the first hit; stopUpdate applies BulletHitEffect to each remaining hit in order,
 * advancing the shared index nInfoStartNum; stopCamera then launches the bullets, plays a sideways
 * camera sweep and resets. _isBulletCameraRun blocks a new shot until that reset, and pausing the
 * game halts every stage.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletCamera : MonoBehaviour
{
    private Transform m_selfTransform;
    /// <summary>
    /// Up to three bullet transforms; a null slot is skipped by every per-bullet loop.
    /// </summary>
    Transform[] m_TargetTransform = new Transform[3];
    Vector3 m_speed;
    /// <summary>
    /// Hits in the order the bullet reaches them; nInfoStartNum indexes the next one to reach.
    /// </summary>
    List<RaycastHit> m_info;
    /// <summary>
    /// Surface hit past the listed hits; a default value has a null collider, which LastHitEffect
    /// skips.
    /// </summary>
    RaycastHit m_LastHit;
    Camera m_selfCamera;
    public Camera m_MainCamera;
    public Camera m_GunCamera;
    /// <summary>
    /// True during the flight stage run by shootUpdate; m_isShootStop marks the following
    /// hit-and-sweep stage.
    /// </summary>
    private bool m_isShoot;
    /// <summary>
    /// Frames of the first flight stage; the second lasts 100 more frames, then the third begins.
    /// </summary>
    int m_nMoveTimeDefault = 50;
    private int m_nMoveTime;
    Bullet[] m_Bullets = new Bullet[3];
    private bool m_isShootStop = false;
    public GameObject m_UIRoot;
    /// <summary>
    /// Per-bullet waypoints filled by shoot: the start, a short step forward, a longer step
    /// forward, and the first hit point shifted by the bullet's offset from bullet 0.
    /// </summary>
    Vector3[] m_Camera_pos_0 = new Vector3[3];
    Vector3[] m_Camera_pos_1 = new Vector3[3];
    Vector3[] m_Camera_pos_2 = new Vector3[3];
    Vector3[] m_Camera_pos_3 = new Vector3[3];
    /// <summary>
    /// Frame counter for stopCamera's sweep, set back to 0 when the sequence ends.
    /// </summary>
    private int m_showNum;

    public GameObject m_Bullet_Enemy_Hit;
    public GameObject m_Bullet_Enemy_Hit_2;
    public GameObject m_Bullet_Mu_Hit;
    public GameObject m_Bullet_Hit;
    public GameObject m_Bullet;

    /// <summary>
    /// Set to 0.001 for each shot and raised by m_Log each frame until it reaches 0.1; times
    /// elapsed frames it gives the lerp factor of the final approach.
    /// </summary>
    private float _scale = 0.001f;//slow-motion speed
    /// <summary>
    /// Per-frame growth of _scale, derived in shoot from the distance to the first hit.
    /// </summary>
    private float m_Log;

    /// <summary>
    /// Kill type sent to the UI: 5 for head, 4 for other enemy parts, replaced by 6 or 7 when more
    /// hits follow; shoot does not reset it.
    /// </summary>
    private int _enemyDeathType = -1;
    private bool _enemyDeathShow = true;

    public AudioClip m_BulletEnd_Audio1;
    public AudioClip m_BulletEnd_Audio2;
    private AudioSource m_AudioSource;

    /// <summary>
    /// Exponent for the sweep step in stopCamera: rises from -1 while sweeping out and falls back
    /// while slowing.
    /// </summary>
    private float m_add = -1;
    /// <summary>
    /// Starts as a length of 4 seconds; stopCamera adds the real time at which the sweep starts,
    /// turning it into a deadline, and puts it back to 4 afterwards.
    /// </summary>
    private float m_OverTime = 4;

    /// <summary>
    /// Makes shoot ignore new calls until stopCamera ends the sequence.
    /// </summary>
    private bool _isBulletCameraRun;
    /// <summary>
    /// Index into m_info of the next hit to reach; only BulletHitEffect advances it, and the end of
    /// stopCamera sets it back to 0.
    /// </summary>
    private int nInfoStartNum;

    void Start()
    {
        m_selfTransform = transform;
        m_selfCamera = GetComponent<Camera>();
        m_AudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // With timeScale at 0, Update still runs each rendered frame, so every stage below counts
        // frames rather than game time.
        if (GameControl.getInstance.GameStatus == GameControl.enGameStatus.pause)
            return;
        // When shootUpdate sets m_isShootStop, stopUpdate takes over in this same frame.
        shootUpdate();
        stopUpdate();
    }

    /// <summary>
    /// bullet[0], its Bullet component and info[0] are read without checks, so the call expects a
    /// first bullet and at least one hit; at most three bullets fit the fixed arrays.
    /// </summary>
    public void shoot(GameObject[] bullet, Ray ray, List<RaycastHit> info, int nGunType,RaycastHit LastHit)
    {
        if (_isBulletCameraRun)
            return;
        if (!m_isShoot && bullet != null && !_isBulletCameraRun)
        {

            // Per-shot state: the ramp restarts at 0.001 and the kill-type banner may be shown
            // again.
            _isBulletCameraRun = true;
            _scale = 0.001f;
            _enemyDeathShow = true;

            GetComponent<AudioListener>().enabled = true;
			m_selfCamera.enabled = true;
            UIInputControl.getInstance.BulletCameraRun();

            for (int i = 0; i < bullet.Length; i++)
            {
                if (bullet[i] != null)
                {
                    m_TargetTransform[i] = bullet[i].transform;
                    m_Bullets[i] = bullet[i].GetComponent<Bullet>();
                    if (m_Bullets[i] != null)
                    {
                        // Each bullet is told the camera runs and set with setBulletSpeed(true);
                        // the second stage switches it to false and the third back to true.
                        m_Bullets[i].CameraRun();
                        m_Bullets[i].setBulletSpeed(true);
                    }
                }
                else
                {
                    m_TargetTransform[i] = null;
                    m_Bullets[i] = null;
                }
            }

            // The camera starts at the first bullet's own camera anchor, facing that bullet.
            m_selfTransform.transform.position = m_Bullets[0].m_Bullet_Camera_Pos.transform.position;
            m_selfTransform.LookAt(m_TargetTransform[0].position);
            m_info = info;
            m_LastHit = LastHit;

            // Bullet i steps 0.1 + 0.1i forward for pos1 and 0.4 + 0.1i for pos2, so later bullets
            // stay spread; bullet 1 gets 0.2 and 0.5. pos3 keeps each bullet's offset from bullet
            // 0 around the first hit.
            for (int i = 0; i < m_TargetTransform.Length; i++)
            {
                if (m_TargetTransform[i] != null)
                {
                    m_Camera_pos_0[i] = bullet[i].transform.position;
                    m_Camera_pos_1[i] = m_Camera_pos_0[i] + bullet[i].transform.forward * (0.1f + i * 0.1f);
                    m_Camera_pos_2[i] = m_Camera_pos_0[i] + bullet[i].transform.forward * (0.4f + i * 0.1f);
                    m_Camera_pos_3[i] = m_info[0].point + m_Camera_pos_0[i] - m_Camera_pos_0[0];
                }
            }

            // Example: at 1000 units d = 2, the base is (1.5^2 - 1) * 0.65 + 0.3 = 1.1125, log
            // base 1.1125 of 2 is about 6.5, so m_Log is about 0.00325 per frame; at exactly 500
            // units d = 1 and m_Log is 0, leaving _scale at 0.001.
            float _dist = GameFunc.getInstance.GameDistance(m_info[0].point, m_TargetTransform[0].position);
            
            _dist *= 0.002f;
            m_Log = Mathf.Log(_dist, (Mathf.Pow(1.5f, (_dist)) - 1) * 0.65f + 0.3f) * 0.0005f;

            m_nMoveTime = 0;
            // Freezing game time stops physics on the bullets; until stopCamera, they move only
            // through the lerps in shootUpdate and stopUpdate.
            Time.timeScale = 0f;
            m_speed = ray.direction;
            m_selfCamera.fieldOfView = 60;
            m_MainCamera.enabled = false;
            m_MainCamera.gameObject.SetActive(false);
            m_GunCamera.enabled = false;
            gameObject.SetActive(true);
            m_isShoot = true;

            // GetInt returns 0 for a missing key, so the sound also plays when audioMusic was
            // never stored.
            if (PlayerPrefs.GetInt("audioMusic") == 0)
            {
                m_AudioSource.PlayOneShot(m_BulletEnd_Audio1);
            }
        }
    }

    /// <summary>
    /// The 0.3-unit check against the current hit runs before the stage logic, so reaching the hit
    /// in any stage ends the flight, applies the hit and hands over to stopUpdate.
    /// </summary>
    private void shootUpdate()
    {
        if (m_isShoot)
        {
            float _distA = GameFunc.getInstance.GameDistance(m_info[nInfoStartNum].point, m_TargetTransform[0].position);
            if (_distA < 0.3f)
            {

                BulletHitEffect();

                m_isShoot = false;
                m_isShootStop = true;
            }
            else
            {
                // With the default 50: frames 1 to 49 are the first stage, 50 to 149 the second,
                // 150 onward the third.
                m_nMoveTime++;
                if (m_nMoveTime < m_nMoveTimeDefault)
                {

                    // t runs from 0.02 to 0.98, so the bullets nearly reach pos1; the camera
                    // closes 1% of its gap to bullet 0 each frame.
                    float t = m_nMoveTime * 0.02f;
                    for (int i = 0; i < m_TargetTransform.Length; i++)
                    {
                        if (m_TargetTransform[i] != null)
                        {
                            m_TargetTransform[i].position = Vector3.Lerp(m_Camera_pos_0[i], m_Camera_pos_1[i], t);
                        }
                    }

                    m_selfTransform.position = Vector3.Lerp(m_selfTransform.position, m_TargetTransform[0].position, 0.01f);
                    
                    m_selfTransform.LookAt(m_TargetTransform[0].position);
                }

                else if (m_nMoveTime < m_nMoveTimeDefault + 100)
                {

                    // t runs from 0 to 0.99 over 100 frames while the field of view narrows by 0.2
                    // per frame, from 60 to about 40.
                    float t = (m_nMoveTime - m_nMoveTimeDefault) * 0.01f;
                    for (int i = 0; i < m_TargetTransform.Length; i++)
                    {
                        if (m_TargetTransform[i] != null)
                        {
                            m_TargetTransform[i].position = Vector3.Lerp(m_Camera_pos_1[i], m_Camera_pos_2[i], t);
                        }
                        if (m_Bullets[i] != null)
                        {
                            m_Bullets[i].setBulletSpeed(false);
                        }
                    }

                    m_selfCamera.fieldOfView -= 0.2f;

                    m_selfTransform.position = Vector3.Lerp(m_selfTransform.position, m_TargetTransform[0].position, 0.02f);
                    
                    m_selfTransform.LookAt(m_TargetTransform[0].position);
                }

                else if (m_nMoveTime >= m_nMoveTimeDefault + 100)
                {
                    // Because the lerp starts from the bullet's current position, each frame
                    // covers a growing share of what is left, and Vector3.Lerp clamps t at 1: with
                    // _scale at 0.05, the twentieth frame gives t = 1 and the bullet lands on
                    // pos3.
                    float t = ((float)m_nMoveTime - (float)m_nMoveTimeDefault - 100) * _scale;

                    if (_scale < 0.1f)
                        _scale += m_Log;

                    for (int i = 0; i < m_TargetTransform.Length; i++)
                    {
                        if (m_TargetTransform[i] != null)
                        {
                            m_TargetTransform[i].position = Vector3.Lerp(m_TargetTransform[i].position, m_Camera_pos_3[i], t);
                        }
                        if (m_Bullets[i] != null)
                        {
                            m_Bullets[i].setBulletSpeed(true);
                        }
                    }

                    // The camera follows only while more than 5 units from the hit, so it stops
                    // short and watches the bullet arrive.
                    if (GameFunc.getInstance.GameDistance(m_info[nInfoStartNum].point, m_selfTransform.position) > 5)
                    {

                        m_selfTransform.position = Vector3.Lerp(m_selfTransform.position, m_info[nInfoStartNum].point, t * 0.8f);
                        
                        m_selfTransform.LookAt(m_TargetTransform[0].position);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the current hit m_info[nInfoStartNum] by its collider's tag, then always advances
    /// nInfoStartNum, so each call uses up one entry even when no tag matches.
    /// </summary>
    private void BulletHitEffect()
    {
        Transform Targ = m_info[nInfoStartNum].collider.gameObject.transform;
        //头部击中
        if (Targ.tag.Equals("Enemy_head"))
        {
            EnemyHealth eh = Targ.GetComponentInParent<EnemyHealth>();
            // eh != false uses Unity's bool conversion, false for a missing or destroyed
            // component; a living enemy gets its whole remaining Blood passed to CastBlood.
            if ((eh != false) && eh.Blood > 0)
            {
                eh.isDeadAudio = true;
                eh.CastBlood(eh.Blood, EnumDeath.KillHeadDeath, Gun.getInstance.getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing);

                _enemyDeathType = 5;

                GameObject teff;
                // Effects face along the surface normal and are parented to the hit part so they
                // move with it.
                teff = Instantiate(m_Bullet_Enemy_Hit, m_info[nInfoStartNum].point, Targ.rotation) as GameObject;
                teff.transform.forward = m_info[nInfoStartNum].normal;
                teff.transform.parent = Targ;

                teff = Instantiate(m_Bullet_Hit, m_info[nInfoStartNum].point, Targ.rotation) as GameObject;
                teff.transform.forward = m_info[nInfoStartNum].normal;
                teff.transform.parent = Targ;
            }
        }
        else if (Targ.tag.Equals("Enemy_head2"))
        {
            EnemyHealth eh = Targ.GetComponentInParent<EnemyHealth>();
            if ((eh != false) && eh.Blood > 0)
            {
                eh.isDeadAudio = true;
                // Type 4 as for body hits, with the CastBlood death kind instead of KillHeadDeath.
                eh.CastBlood(eh.Blood, EnumDeath.CastBlood, Gun.getInstance.getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing);

                _enemyDeathType = 4;

                GameObject teff;
                teff = Instantiate(m_Bullet_Enemy_Hit, m_info[nInfoStartNum].point, Targ.rotation) as GameObject;
                teff.transform.forward = m_info[nInfoStartNum].normal;
                teff.transform.parent = Targ;

                teff = Instantiate(m_Bullet_Hit, m_info[nInfoStartNum].point, Targ.rotation) as GameObject;
                teff.transform.forward = m_info[nInfoStartNum].normal;
                teff.transform.parent = Targ;
            }
        }
        // 身体击中
        else if (Targ.tag.Equals("Enemy_arm") || Targ.tag.Equals("Enemy_leg"))
        {
            EnemyHealth eh = Targ.GetComponentInParent<EnemyHealth>();

            if ((eh != false) && eh.Blood > 0)
            {
                eh.isDeadAudio = true;
                eh.CastBlood(eh.Blood, EnumDeath.CastBlood, Gun.getInstance.getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing);

                _enemyDeathType = 4;

                GameObject teff;
                teff = Instantiate(m_Bullet_Enemy_Hit, m_info[nInfoStartNum].point, Targ.rotation) as GameObject;
                teff.transform.forward = m_info[nInfoStartNum].normal;
                teff.transform.parent = Targ;

                teff = Instantiate(m_Bullet_Hit, m_info[nInfoStartNum].point, Targ.rotation) as GameObject;
                teff.transform.forward = m_info[nInfoStartNum].normal;
                teff.transform.parent = Targ;
            }
        }
        else if (Targ.tag.Equals("Enemy_FD_2") || Targ.tag.Equals("Enemy_FD_1"))
        {
            EnemyHealth eh = Targ.GetComponentInParent<EnemyHealth>();

            if ((eh != false) && eh.Blood > 0)
            {
                eh.isDeadAudio = true;
                eh.CastBlood(eh.Blood, EnumDeath.CastBlood, Gun.getInstance.getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing);

                _enemyDeathType = 4;

                GameObject teff;
                // These tags get only the enemy hit effect, without m_Bullet_Hit.
                teff = Instantiate(m_Bullet_Enemy_Hit, m_info[nInfoStartNum].point, Targ.rotation) as GameObject;
                teff.transform.forward = m_info[nInfoStartNum].normal;
                teff.transform.parent = Targ;
            }
        }
        else if (Targ.tag.Equals("bomb_youtong") || Targ.tag.Equals("bomb_shoulei") || Targ.tag.Equals("bomb_youxiang"))     //炸弹组件
        {
            EnemyBomb eb = Targ.GetComponentInParent<EnemyBomb>();
            // The explosion is set off before the distance and death type are written to the bomb;
            // the aim distance is also recorded in the collected data.
            eb.Explode(null, true);

            eb.m_fireDistance = Gun.getInstance.getAimDistance();
            eb.m_deathType = EnumDeath.BombDeath;
            TSingleton<CollectData>.Instance.m_collect.setBomb(Gun.getInstance.getAimDistance());
        }
        else if (Targ.tag.Equals("SceneMu"))       //场景的木头
        {
            GameObject teff = null;
            BreakBoxTag breakBox = Targ.GetComponent<BreakBoxTag>();
            if (breakBox != null)           //可破损的箱子
            {
                // isBreak lets a box break once: the flag is cleared, a broken-box object takes
                // the box's material, and the box is hidden.
                if (breakBox.isBreak)
                {
                    breakBox.isBreak = false;

                    teff = Instantiate(Gun.getInstance.m_BoxHit, Targ.position, Targ.rotation) as GameObject;
                    teff.transform.parent = Gun.getInstance.m_BulletParent;
                    teff.GetComponent<BreakBox>().setMaterials(Targ.GetComponent<Renderer>().material);
                    Targ.gameObject.SetActive(false);


                }
            }
            else      //普通的木块
            {
                // Plain wood gets the wood effect under the shared bullet parent, not under the
                // hit object.
                teff = Instantiate(m_Bullet_Mu_Hit, m_info[nInfoStartNum].point, Targ.rotation) as GameObject;
                teff.transform.forward = m_info[nInfoStartNum].normal;
                teff.transform.parent = Gun.getInstance.m_BulletParent;
            }

        }

        nInfoStartNum++;
    }

    /// <summary>
    /// Spawns a surface effect at m_LastHit chosen by tag; other tags, or a hit with no collider,
    /// produce nothing. stopCamera calls it on its first frame.
    /// </summary>
    private void LastHitEffect()
    {
        if (m_LastHit.collider != null)
        {
            Transform LastTarg = m_LastHit.collider.gameObject.transform;
            if (LastTarg.tag.Equals("SceneShi"))
            {
                GameObject teff = (GameObject)Instantiate(Gun.getInstance.m_Bullet_Shi_Hit, m_LastHit.point, LastTarg.rotation);
                teff.transform.forward = m_LastHit.normal;
                teff.transform.parent = Gun.getInstance.m_BulletParent;
            }
            else if (LastTarg.tag.Equals("SceneTu"))
            {
                GameObject teff = (GameObject)Instantiate(Gun.getInstance.m_Bullet_Tu_Hit, m_LastHit.point, LastTarg.rotation);
                teff.transform.forward = m_LastHit.normal;
                teff.transform.parent = Gun.getInstance.m_BulletParent;
            }
            else if (LastTarg.tag.Equals("SceneDi"))
            {
                GameObject teff = (GameObject)Instantiate(Gun.getInstance.m_Bullet_Di_Hit, m_LastHit.point, LastTarg.rotation);
                teff.transform.forward = m_LastHit.normal;
                teff.transform.parent = Gun.getInstance.m_BulletParent;
            }
            else if (LastTarg.tag.Equals("SceneJin"))
            {
                GameObject teff = (GameObject)Instantiate(Gun.getInstance.m_Bullet_Jin_Hit, m_LastHit.point, LastTarg.rotation);
                teff.transform.forward = m_LastHit.normal;
                teff.transform.parent = Gun.getInstance.m_BulletParent;
            }
        }
    }

    /// <summary>
    /// Handles the hits after the first: it keeps pulling every bullet onto the next hit point and
    /// calls BulletHitEffect once bullet 0 is within 0.5 units; when all hits are used, stopCamera
    /// runs each frame.
    /// </summary>
    private void stopUpdate()
    {
        if (m_isShootStop)
        {
            if (_enemyDeathShow == true)
            {
                // The banner shows once per shot. After the first hit nInfoStartNum is 1, so two
                // hits give type 6 and three or more give 7; with one hit the value left by
                // BulletHitEffect, or by an earlier shot, is shown.
                _enemyDeathShow = false;

                if (m_info.Count == nInfoStartNum + 1)//最后射击
                {
                    _enemyDeathType = 6;
                }
                else if (m_info.Count > nInfoStartNum + 1)//多敌射击
                {
                    _enemyDeathType = 7;
                }
                UIInputControl.getInstance.KillTypeShow(_enemyDeathType);
            }
            if (nInfoStartNum < m_info.Count)
            {
                if (GameFunc.getInstance.GameDistance(m_info[nInfoStartNum].point, m_TargetTransform[0].position) < 0.5f)
                {
                    BulletHitEffect();
                }
                else
                {
                    // Same ramp as the third flight stage, but every bullet now heads for the same
                    // hit point instead of its offset pos3, and m_nMoveTime keeps counting from
                    // where shootUpdate left it.
                    float t = ((float)m_nMoveTime - (float)m_nMoveTimeDefault - 100) * _scale;

                    if (_scale < 0.1f)
                        _scale += m_Log;
                    for (int i = 0; i < m_TargetTransform.Length; i++)
                    {
                        if (m_TargetTransform[i] != null)
                        {

                            m_TargetTransform[i].position = Vector3.Lerp(m_TargetTransform[i].position, m_info[nInfoStartNum].point, t);
                        }
                    }

                    if (GameFunc.getInstance.GameDistance(m_info[nInfoStartNum].point, m_selfTransform.position) > 5)
                    {
                        m_selfTransform.position = Vector3.Lerp(m_selfTransform.position, m_info[nInfoStartNum].point, t * 0.8f);
                        m_selfTransform.LookAt(m_TargetTransform[0].position);
                    }

                    m_nMoveTime++;
                }
            }
            else
            {
                stopCamera();
            }
        }
    }

    /// <summary>
    /// Plays the end sweep one step per frame by m_showNum: frame 0 restores time and launches the
    /// bullets, frame 9 drops to slow motion, frames 10 to 89 sweep the camera out faster and
    /// faster, 90 to 169 slow it and restore normal time, and 170 resets. The real-time deadline in
    /// m_OverTime can end it earlier.
    /// </summary>
    private void stopCamera()
    {
        if (m_showNum < 10)
        {
            if (m_showNum == 0)
            {
                LastHitEffect();
                UIInputControl.getInstance.shoot_over_Item();
                Time.timeScale = 1;
                // With physics running again, each bullet's Rigidbody gets the shot direction
                // times 1000 as its velocity.
                for (int i = 0; i < m_TargetTransform.Length; i++)
                {
                    if (m_TargetTransform[i] != null)
                    {
                        //throw 出去的感觉
                        m_TargetTransform[i].gameObject.GetComponent<Rigidbody>().velocity = m_speed * 1000;
                    }
                }
                // realtimeSinceStartup ignores timeScale, so the deadline falls 4 real seconds
                // after this frame however slow the game runs.
                m_OverTime += Time.realtimeSinceStartup;
            }

            else if (m_showNum == 9)
            {
                // Runs the launched bullets at 5% speed during the sweep.
                Time.timeScale = 0.05f;
                if (PlayerPrefs.GetInt("audioMusic") == 0)
                {
                    m_AudioSource.PlayOneShot(m_BulletEnd_Audio2);
                }
            }
        }
        else if (m_showNum < 90)
        {
            m_add += 0.02f;
           
            // Moves left and slightly forward along the camera's own axes; the step scale 2^m_add
            // * 0.03 grows from 0.015 at m_add = -1 to about 0.045 by frame 89, where m_add is
            // near 0.6.
            m_selfTransform.localPosition -= (m_selfTransform.right - m_selfTransform.forward * 0.3f) * Mathf.Pow(2, m_add) * 0.03f;
            
            // nInfoStartNum - 1 is the last hit applied, so the camera keeps it in view.
            m_selfTransform.LookAt(m_info[nInfoStartNum - 1].point);
        }

        else if (m_showNum < 170)
        {
            if (m_add > -1)
            {
                // m_add falls by 0.06 per frame until it is no longer above -1, so the drift eases
                // back to its starting pace.
                m_add -= 0.06f;
            }          
           
            m_selfTransform.localPosition -= (m_selfTransform.right - m_selfTransform.forward * 0.03f) * Mathf.Pow(2, m_add) * 0.02f;
            m_selfTransform.LookAt(m_info[nInfoStartNum - 1].point);

            if (Time.timeScale != 1)
            {
                Time.timeScale = 1;
                // Matches the physics step to timeScale 1, which gives 0.02.
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
            }
        }
        else
        {
            // Clears the flags so shoot is accepted again, puts back the 4-second length for the
            // next deadline, and tells the UI the sequence is over.
            m_isShootStop = false;
            m_OverTime = 4;
            _isBulletCameraRun = false;
            m_showNum = 0;
            nInfoStartNum = 0;

            Time.timeScale = 1;
            for (int i = 0; i < m_TargetTransform.Length; i++)
            {
                if (transform != null)
                {                    
                    m_TargetTransform[i] = null;
                }
            }

            UIInputControl.getInstance.BulletCameraOver();
            return;
        }

        // Same reset if the real-time deadline passes first; it is checked on every sweep frame
        // before frame 170.
        if(m_OverTime < Time.realtimeSinceStartup)
        {
            if (Time.timeScale != 1)
            {
                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
            }
            
            m_isShootStop = false;
            m_OverTime = 4;
            _isBulletCameraRun = false;
            
            m_showNum = 0;
            nInfoStartNum = 0;
            for (int i = 0; i < m_TargetTransform.Length; i++)
            {
                if (transform != null)
                {            
                    m_TargetTransform[i] = null;
                }
            }

            UIInputControl.getInstance.BulletCameraOver();
            return;
        }

        m_showNum++;
    }
}
