/*
 * Drives one equipped gun: firing, reloading, sounds and animator parameters, with delays measured
 * against Time.time. PlayAnima is the entry point. It caches the transform and dispatches to
 * shoot, change, cartridge, magazines, shootover or shootcamera. Those methods play animations at
 * once and schedule later sounds by writing future timestamps into the music_* fields. Update
 * polls those timestamps each frame, fires any due sound or animator change, resets the field to
 * -1, and reopens the fire and reload gates behind isShootTime and isMagazinesTime. isAnimaing
 * lets callers ask, by string key, whether a shot, reload or swap is allowed right now.
 */
using UnityEngine;

/******************
 * 枪信息
 **********************/
public class GunInfo : GunBasic
{
    /// <summary>
    /// Time.time at which the shell-ejection sound is due; -1, or any value not above 0, means
    /// nothing is scheduled. The other music_* fields and _SetisMagazinesTime follow the same rule.
    /// </summary>
    private float music_shoot = -1f;

    private float music_magazines_up = -1f;

    private float music_magazines_down = -1f;

    private float music_magazines_start = -1f;

    private float music_magazines_end = -1f;

    /// <summary>
    /// Time at which the cartridge sound plays and the animator's cartridge flag is cleared.
    /// </summary>
    private float music_cartridge = -1f;

    /// <summary>
    /// When due, Update sets isMagazinesTime to false, which starts the reload window one second
    /// after an empty-clip shot.
    /// </summary>
    private float _SetisMagazinesTime = -1f;

    /// <summary>
    /// Last value given to AnimatorSpeed; only its getter reads it back.
    /// </summary>
    private float _oldSpeed = 1f;

    /// <summary>
    /// Backing value of isShootTime; true means the fire-rate delay has ended.
    /// </summary>
    private bool _isShootTimeOver = true;

    /// <summary>
    /// Time at which the next shot is allowed, set by the isShootTime setter from the fire rate.
    /// </summary>
    private float _NowShootTime = -1f;

    /// <summary>
    /// Backing value of isMagazinesTime; true means no reload is in progress.
    /// </summary>
    private bool _isMagazinesTimeOver = true;

    /// <summary>
    /// False while a non-type-3 reload waits for its magazines_up step; Update sets it back to true
    /// 2.5 s before the reload ends.
    /// </summary>
    private bool _isMagazinesUp = true;

    /// <summary>
    /// Time at which the current reload ends.
    /// </summary>
    private float _NowMagazinesTime = -1f;

    /// <summary>
    /// Assigned only in PlayAnima. Every method that schedules a sound is reached through
    /// PlayAnima, so the positions Update reads are set before any timer fires.
    /// </summary>
    private Transform m_selfTransform;

    public Animator m_animator;

    private AnimatorStateInfo m_stateInfo;

    public AudioClip m_shootClip;

    public AudioClip m_changeClip;

    public AudioClip m_cartridgeClip;

    public AudioClip m_cartridge2Clip;

    public AudioClip m_magazinesClip_down;

    public AudioClip m_magazinesClip_up;

    public AudioClip m_magazinesClip_start;

    public AudioClip m_magazinesClip_end;

    /// <summary>
    /// AudioSource on this object, used only for type 3, whose shot sound is started in shoot and
    /// stopped in shootover rather than played once.
    /// </summary>
    private AudioSource m_Music;

    /// <summary>
    /// Effect object: for types 1 and 2 its BulletEffect is triggered on each shot, while for type
    /// 3 the whole object is switched on and off.
    /// </summary>
    public GameObject m_Gun_Effect;

    /// <summary>
    /// Optional effect shown by shootcamera; a null value is skipped.
    /// </summary>
    public GameObject m_Gun_EndEffect;

    /// <summary>
    /// Real seconds between the last two frames, unaffected by time scale; used to pull pending
    /// deadlines earlier while the player is slowed.
    /// </summary>
    public float _deltaTime;

    private float _timeAtLastFrame;

    private void Start()
    {
        this.m_Music = base.GetComponent<AudioSource>();
    }

    private void Update()
    {
        // Measured on every frame, paused or not, so the first delta after a pause covers one
        // frame rather than the whole pause.
        this._deltaTime = Time.realtimeSinceStartup - this._timeAtLastFrame;
        this._timeAtLastFrame = Time.realtimeSinceStartup;
        // While paused, no scheduled event or gate is checked.
        if (GameControl.getInstance.GameStatus != GameControl.enGameStatus.pause)
        {
            // Normal speed: each event fires on the first frame where Time.time has passed its
            // timestamp.
            if (!Player.getInstance.isSlow)
            {
                if (this.music_shoot > 0f && this.music_shoot < Time.time)
                {
                    this.music_shoot = -1f;
                    // Sounds play only when the audioMusic preference is 0; the timer is cleared
                    // either way, so the event is consumed.
                    if (PlayerPrefs.GetInt("audioMusic") == 0)
                    {
                        AudioSource.PlayClipAtPoint(this.m_cartridge2Clip, this.m_selfTransform.position - new Vector3(7f, 7f, 7f), 0.6f);
                    }
                }
                if (this.music_magazines_up > 0f && this.music_magazines_up < Time.time)
                {
                    this.music_magazines_up = -1f;
                    if (PlayerPrefs.GetInt("audioMusic") == 0)
                    {
                        AudioSource.PlayClipAtPoint(this.m_magazinesClip_down, this.m_selfTransform.position, 0.6f);
                    }
                }
                if (this.music_magazines_down > 0f && this.music_magazines_down < Time.time)
                {
                    this.music_magazines_down = -1f;
                    if (PlayerPrefs.GetInt("audioMusic") == 0)
                    {
                        AudioSource.PlayClipAtPoint(this.m_magazinesClip_down, this.m_selfTransform.position, 0.6f);
                    }
                }
                if (this.music_magazines_start > 0f && this.music_magazines_start < Time.time)
                {
                    this.music_magazines_start = -1f;
                    if (PlayerPrefs.GetInt("audioMusic") == 0)
                    {
                        AudioSource.PlayClipAtPoint(this.m_magazinesClip_start, this.m_selfTransform.position, 0.6f);
                    }
                }
                if (this.music_magazines_end > 0f && this.music_magazines_end < Time.time)
                {
                    this.music_magazines_end = -1f;
                    if (PlayerPrefs.GetInt("audioMusic") == 0)
                    {
                        AudioSource.PlayClipAtPoint(this.m_magazinesClip_end, this.m_selfTransform.position, 0.6f);
                    }
                    // End of the reload: besides the sound, this returns the animator to
                    // shootover, drops magazines_down and refills the clip, updating the ammo
                    // label as now/capacity, such as 30/30.
                    this.m_animator.SetBool("shootover", true);
                    this.m_animator.SetBool("magazines_down", false);
                    this.m_GunInfo_NowClipSize = this.m_GunInfo_ClipSize;
                    UIInputControl.getInstance.CartridgeLabel = this.m_GunInfo_NowClipSize.ToString() + "/" + this.m_GunInfo_ClipSize.ToString();
                }
                if (this.music_cartridge > 0f && this.music_cartridge < Time.time)
                {
                    this.music_cartridge = -1f;
                    if (PlayerPrefs.GetInt("audioMusic") == 0)
                    {
                        AudioSource.PlayClipAtPoint(this.m_cartridgeClip, this.m_selfTransform.position, 0.6f);
                    }
                    // Clearing cartridge lets isAnimaing("isMagazines") report no reload once the
                    // animator is idle.
                    this.m_animator.SetBool("cartridge", false);
                }
                // Uses <= unlike the sound timers, so it also fires on a frame that lands exactly
                // on the deadline.
                if (this._SetisMagazinesTime > 0f && this._SetisMagazinesTime <= Time.time)
                {
                    this._SetisMagazinesTime = -1f;
                    this.isMagazinesTime = false;
                }
            }
            else
            {
                // Slowed player: each pending deadline also moves earlier by the real frame delta,
                // so it is reached sooner than at normal speed. For example, a deadline 1 s ahead,
                // with Time.time advancing 0.01 and _deltaTime 0.02 per frame, closes by 0.03 per
                // frame and fires after about 34 frames.
                if (this.music_shoot > 0f)
                {
                    this.music_shoot -= this._deltaTime;
                    if (this.music_shoot < Time.time)
                    {
                        this.music_shoot = -1f;
                        if (PlayerPrefs.GetInt("audioMusic") == 0)
                        {
                            AudioSource.PlayClipAtPoint(this.m_cartridge2Clip, this.m_selfTransform.position - new Vector3(7f, 7f, 7f), 0.6f);
                        }
                    }
                }
                if (this.music_magazines_up > 0f)
                {
                    this.music_magazines_up -= this._deltaTime;
                    if (this.music_magazines_up < Time.time)
                    {
                        this.music_magazines_up = -1f;
                        if (PlayerPrefs.GetInt("audioMusic") == 0)
                        {
                            AudioSource.PlayClipAtPoint(this.m_magazinesClip_down, this.m_selfTransform.position, 0.6f);
                        }
                    }
                }
                if (this.music_magazines_down > 0f)
                {
                    this.music_magazines_down -= this._deltaTime;
                    if (this.music_magazines_down < Time.time)
                    {
                        this.music_magazines_down = -1f;
                        if (PlayerPrefs.GetInt("audioMusic") == 0)
                        {
                            AudioSource.PlayClipAtPoint(this.m_magazinesClip_down, this.m_selfTransform.position, 0.6f);
                        }
                    }
                }
                if (this.music_magazines_start > 0f)
                {
                    this.music_magazines_start -= this._deltaTime;
                    if (this.music_magazines_start < Time.time)
                    {
                        this.music_magazines_start = -1f;
                        if (PlayerPrefs.GetInt("audioMusic") == 0)
                        {
                            AudioSource.PlayClipAtPoint(this.m_magazinesClip_start, this.m_selfTransform.position, 0.6f);
                        }
                    }
                }
                if (this.music_magazines_end > 0f)
                {
                    this.music_magazines_end -= this._deltaTime;
                    if (this.music_magazines_end < Time.time)
                    {
                        this.music_magazines_end = -1f;
                        if (PlayerPrefs.GetInt("audioMusic") == 0)
                        {
                            AudioSource.PlayClipAtPoint(this.m_magazinesClip_end, this.m_selfTransform.position, 0.6f);
                        }
                        this.m_animator.SetBool("shootover", true);
                        this.m_animator.SetBool("magazines_down", false);
                        this.m_GunInfo_NowClipSize = this.m_GunInfo_ClipSize;
                        UIInputControl.getInstance.CartridgeLabel = this.m_GunInfo_NowClipSize.ToString() + "/" + this.m_GunInfo_ClipSize.ToString();
                    }
                }
                if (this.music_cartridge > 0f)
                {
                    this.music_cartridge -= this._deltaTime;
                    // This timer compares against Time.time - 0.2, so under slowdown the cartridge
                    // event fires only once its deadline is 0.2 s behind game time.
                    if (this.music_cartridge < Time.time - 0.2f)
                    {
                        this.music_cartridge = -1f;
                        if (PlayerPrefs.GetInt("audioMusic") == 0)
                        {
                            AudioSource.PlayClipAtPoint(this.m_cartridgeClip, this.m_selfTransform.position, 0.6f);
                        }
                        this.m_animator.SetBool("cartridge", false);
                    }
                }
                if (this._SetisMagazinesTime > 0f)
                {
                    this._SetisMagazinesTime -= this._deltaTime;
                    if (this._SetisMagazinesTime < Time.time)
                    {
                        this._SetisMagazinesTime = -1f;
                        this.isMagazinesTime = false;
                    }
                }
            }
            // Fire gate: reopens once the deadline set by isShootTime has passed, using the same
            // slowdown rule as the timers.
            if (!this.isShootTime)
            {
                if (!Player.getInstance.isSlow)
                {
                    if (this._NowShootTime <= Time.time)
                    {
                        this.isShootTime = true;
                    }
                }
                else
                {
                    this._NowShootTime -= this._deltaTime;
                    if (this._NowShootTime <= Time.time)
                    {
                        this._NowShootTime = -1f;
                        this.isShootTime = true;
                    }
                }
            }
            // Reload gate: when the deadline passes, the reload ends; type 3 resets magazines_id
            // to 0 and other types clear magazines_up. Before that, a non-type-3 reload raises
            // magazines_up once the deadline is 2.5 s away. For example, MagazinesTime 4 started
            // at t=10 ends at 14, and magazines_up goes true at 11.5.
            if (!this.isMagazinesTime)
            {
                if (!Player.getInstance.isSlow)
                {
                    if (this._NowMagazinesTime <= Time.time)
                    {
                        this.isMagazinesTime = true;
                        if (this.m_GunInfo_Type == enGunInfoType.Gun_Type_3)
                        {
                            this.m_animator.SetInteger("magazines_id", 0);
                        }
                        else
                        {
                            this.m_animator.SetBool("magazines_up", false);
                        }
                    }
                    else if (!this._isMagazinesUp && this._NowMagazinesTime - 2.5f <= Time.time)
                    {
                        this._isMagazinesUp = true;
                        this.m_animator.SetBool("magazines_up", true);
                    }
                }
                else
                {
                    // Same checks as above, with the deadline moved earlier by the real frame
                    // delta each frame.
                    this._NowMagazinesTime -= this._deltaTime;
                    if (this._NowMagazinesTime <= Time.time)
                    {
                        this.isMagazinesTime = true;
                        if (this.m_GunInfo_Type == enGunInfoType.Gun_Type_3)
                        {
                            this.m_animator.SetInteger("magazines_id", 0);
                        }
                        else
                        {
                            this.m_animator.SetBool("magazines_up", false);
                        }
                    }
                    else if (!this._isMagazinesUp && this._NowMagazinesTime - 2.5f <= Time.time)
                    {
                        this._isMagazinesUp = true;
                        this.m_animator.SetBool("magazines_up", true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Answers a named query from the current state of animator layer 0 and the fire and reload
    /// gates. Idle means Base Layer.idle and shooting means Base Layer.shoot. An unknown name logs
    /// an error and returns false.
    /// </summary>
    public bool isAnimaing(string _animaName)
    {
        m_stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);

        if (_animaName.Equals("shooting"))
        {
            if (m_stateInfo.nameHash == Animator.StringToHash("Base Layer.shoot"))
                return true;
            return false;
        }
        else if (_animaName.Equals("aim"))
        {
            // Types 2 and 3 may aim in any animator state; type 1 only when idle.
            if (m_stateInfo.nameHash == Animator.StringToHash("Base Layer.idle") ||
                m_GunInfo_Type == enGunInfoType.Gun_Type_2 || m_GunInfo_Type == enGunInfoType.Gun_Type_3)
                return true;
            return false;
        }
        else if (_animaName.Equals("isShootCartridge"))
        {
            if (m_stateInfo.nameHash == Animator.StringToHash("Base Layer.idle"))
                return true;
            return false;
        }
        else if (_animaName.Equals("change"))
        {
            // Swapping needs idle, no reload in progress, and the gun's own m_GunInfo_isCanChange
            // flag.
            if (m_stateInfo.nameHash == Animator.StringToHash("Base Layer.idle") && isMagazinesTime && m_GunInfo_isCanChange)
                return true;
            return false;
        }
        else if (_animaName.Equals("iscanShoot"))
        {
            // A normal shot needs idle, at least one round, the fire-rate delay over and no
            // reload.
            if (m_stateInfo.nameHash == Animator.StringToHash("Base Layer.idle") && m_GunInfo_NowClipSize > 0 &&
                isShootTime && isMagazinesTime)
                return true;
            return false;
        }
        else if (_animaName.Equals("iscanType3Shoot"))
        {
            // Same as iscanShoot but without the idle state check.
            if (m_GunInfo_NowClipSize > 0 &&
                isShootTime && isMagazinesTime)
                return true;
            return false;
        }
        else if (_animaName.Equals("iscanMagazines"))
        {
            if (m_stateInfo.nameHash == Animator.StringToHash("Base Layer.idle") && isMagazinesTime)
                return true;
            return false;
        }
        else if (_animaName.Equals("isMagazines"))
        {
            // Returns false only when the animator is idle or shooting with magazines_down and
            // cartridge both false; any other state counts as a reload in progress.
            if (m_stateInfo.nameHash == Animator.StringToHash("Base Layer.idle") ||
                m_stateInfo.nameHash == Animator.StringToHash("Base Layer.shoot"))
            {
                if (!m_animator.GetBool("magazines_down") && !m_animator.GetBool("magazines_down") &&
                    !m_animator.GetBool("cartridge"))
                    return false;
            }
            return true;
        }
        Debug.Log("isAnimaing Error!");
        return false;
    }

    /// <summary>
    /// Entry point for all gun actions; an unknown name does nothing. The transform is cached first
    /// because sound positions here and in Update read m_selfTransform.
    /// </summary>
    public void PlayAnima(string _aniName)
    {
        if (!m_selfTransform)
            m_selfTransform = transform;

        switch (_aniName)
        {
            case "shoot":
                shoot();
                break;
            case "change":
                change();
                break;
            case "cartridge":
                cartridge();
                break;
            case "magazines":
                magazines();
                break;
            case "shootover":
                shootover();
                break;
            case "shootcamera":
                shootcamera();
                break;
        }
    }

    /// <summary>
    /// Spends a round, then starts an automatic reload if the clip is empty, or a cartridge cycle
    /// for a slow gun. It then closes the fire gate and plays the type-specific shot.
    /// </summary>
    private void shoot()
    {
        // No round is spent on the daily map, or on a type-3 gun when KillMapGunUseNum is "true";
        // in those cases the count stays as it was.
        if (JFPlayerData.Instance.getStartGameType() == MapType.DailyMap || ((PlayerPrefs.GetString("KillMapGunUseNum").Equals("true") && m_GunInfo_Type == enGunInfoType.Gun_Type_3)))
        { 
        }
        else
        {
            m_GunInfo_NowClipSize--;
            UIInputControl.getInstance.CartridgeLabel = m_GunInfo_NowClipSize.ToString() + "/" + m_GunInfo_ClipSize.ToString();
        }

        // At 0 or below, the automatic reload starts.
        if (m_GunInfo_NowClipSize <= 0)
        {
            shootTomagazines();
            Gun.getInstance.shootAimShoot = true;
        }
        else if (m_GunInfo_ShootTime < 0.4f)
        {
            // Rates under 0.4 shots per second, meaning more than 2.5 s between shots, also play
            // the cartridge animation, with its sound one second later.
            m_animator.SetBool("cartridge", true);
            music_cartridge = Time.time + 1f;
            Gun.getInstance.shootAimShoot = true;
        }
        // Closes the fire gate; the setter sets the reopen time to now + 1/ShootTime, such as 0.5
        // s for a rate of 2.
        isShootTime = false;
        if (m_GunInfo_Type == enGunInfoType.Gun_Type_1)
        {
            m_animator.Play("shoot");
            // Shell-ejection sound one second after the shot, played from Update.
            music_shoot = Time.time + 1f;
            if (PlayerPrefs.GetInt("audioMusic") == 0)
            {
                AudioSource.PlayClipAtPoint(m_shootClip, m_selfTransform.position);
            }
            BulletEffect component = m_Gun_Effect.GetComponent<BulletEffect>();
            component.Shoot();
        }
        else if (m_GunInfo_Type == enGunInfoType.Gun_Type_2)
        {
            m_animator.Play("shoot");
            music_shoot = Time.time + 1f;
            if (PlayerPrefs.GetInt("audioMusic") == 0)
            {
                AudioSource.PlayClipAtPoint(m_shootClip, m_selfTransform.position);
            }
            BulletEffect component2 = m_Gun_Effect.GetComponent<BulletEffect>();
            component2.Shoot();
        }
        else if (m_GunInfo_Type == enGunInfoType.Gun_Type_3)
        {
            // Type 3 fires continuously: if not already in the shoot state, it sets the shoot
            // flag, shows the effect and starts the AudioSource; shootover undoes all three.
            if (!isAnimaing("shooting"))
            {
                if (m_GunInfo_NowClipSize > 0)
                {
                    m_animator.SetBool("shoot", true);
                    m_Gun_Effect.SetActive(true);
                    if (m_Music != null & PlayerPrefs.GetInt("audioMusic") == 0)
                    {
                        m_Music.clip = m_shootClip;
                        m_Music.Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only type 3 has a held-fire state to end.
    /// </summary>
    private void shootover()
    {
        if (this.m_GunInfo_Type == enGunInfoType.Gun_Type_3)
        {
            this.m_animator.SetBool("shoot", false);
            this.m_Music.Stop();
            this.m_Gun_Effect.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the shot sound for types 1 and 2 only and shows the end effect if one is assigned,
    /// then calls StopPlayback on the animator for every type.
    /// </summary>
    private void shootcamera()
    {
        if (this.m_GunInfo_Type == enGunInfoType.Gun_Type_1)
        {
            if (PlayerPrefs.GetInt("audioMusic") == 0)
            {
                AudioSource.PlayClipAtPoint(this.m_shootClip, this.m_selfTransform.position);
            }
            if (this.m_Gun_EndEffect != null)
            {
                this.m_Gun_EndEffect.SetActive(true);
            }
        }
        else if (this.m_GunInfo_Type == enGunInfoType.Gun_Type_2)
        {
            if (PlayerPrefs.GetInt("audioMusic") == 0)
            {
                AudioSource.PlayClipAtPoint(this.m_shootClip, this.m_selfTransform.position);
            }
            if (this.m_Gun_EndEffect != null)
            {
                this.m_Gun_EndEffect.SetActive(true);
            }
        }
        else if (this.m_GunInfo_Type == enGunInfoType.Gun_Type_3)
        {
            if (this.m_Gun_EndEffect != null)
            {
                this.m_Gun_EndEffect.SetActive(true);
            }
        }
        this.m_animator.StopPlayback();
    }

    /// <summary>
    /// Plays the swap animation and sound immediately; nothing is scheduled.
    /// </summary>
    private void change()
    {
        this.m_animator.Play("change");
        if (PlayerPrefs.GetInt("audioMusic") == 0)
        {
            AudioSource.PlayClipAtPoint(this.m_changeClip, this.m_selfTransform.position);
        }
    }

    private void cartridge()
    {
        this.m_animator.Play("cartridge");
        // Cartridge sound and flag reset follow 0.2 s later, from Update.
        this.music_cartridge = Time.time + 0.2f;
    }

    /// <summary>
    /// Manual reload: picks an animation and a sound schedule from MagazinesTime in three tiers
    /// (&lt;=3, &lt;=4.5, above), refills the clip immediately and opens the reload window through
    /// isMagazinesTime. For example, MagazinesTime 4 on type 1 plays magazines_down and schedules
    /// sounds at +0.01, +0.4 and +0.9 s, with the cartridge at +2.5 s.
    /// </summary>
    private void magazines()
    {
        // Read once so all offsets share the same base time.
        float time = Time.time;
        if (m_GunInfo_Type == enGunInfoType.Gun_Type_3)
        {
            if (m_GunInfo_MagazinesTime <= 3f)
            {
                m_animator.Play("magazines_2");
            }
            else if (m_GunInfo_MagazinesTime <= 4.5f)
            {
                m_animator.Play("magazines_4");
            }
            else
            {
                m_animator.Play("magazines_5");
            }
            if (m_GunInfo_MagazinesTime <= 4.5f)
            {
                music_magazines_down = time + 0.01f;
                music_magazines_end = time + 1.5f;
            }
            else
            {
                music_magazines_down = time + 0.01f;
                music_magazines_end = time + 1.5f;
            }
        }
        else
        {
            m_animator.Play("magazines_down");
            m_animator.SetBool("cartridge", true);
            if (m_GunInfo_MagazinesTime <= 3f)
            {
                music_magazines_down = time + 0.01f;
                music_magazines_start = time + 0.5f;
                music_magazines_end = time + 1f;
                music_cartridge = time + 2.3f;
            }
            else if (m_GunInfo_MagazinesTime <= 4.5f)
            {
                music_magazines_down = time + 0.01f;
                music_magazines_start = time + 0.4f;
                music_magazines_end = time + 0.9f;
                music_cartridge = time + 2.5f;
            }
            else
            {
                music_magazines_down = time + 0.01f;
                music_magazines_start = time + 1f;
                music_magazines_end = time + 2.2f;
                // Only the slowest tier schedules the magazines_up sound.
                music_magazines_up = time + 3.4f;
                music_cartridge = time + 4.5f;
            }
        }
        // Starts the reload window now; shootTomagazines delays it by one second instead.
        isMagazinesTime = false;
        // The clip is full at once; the music_magazines_end handler in Update sets it to capacity
        // again when it fires.
        m_GunInfo_NowClipSize = m_GunInfo_ClipSize;
        UIInputControl.getInstance.CartridgeLabel = m_GunInfo_NowClipSize.ToString() + "/" + m_GunInfo_ClipSize.ToString();
    }

    /// <summary>
    /// Automatic reload after the last round: sets the animator flags that lead into the reload and
    /// schedules its sounds, the first one second after the shot. The clip is refilled only when
    /// music_magazines_end fires in Update.
    /// </summary>
    private void shootTomagazines()
    {
        float time = Time.time;
        if (m_GunInfo_Type == enGunInfoType.Gun_Type_1 || m_GunInfo_Type == enGunInfoType.Gun_Type_2)
        {
            m_animator.SetBool("shootover", false);
            m_animator.SetBool("magazines_down", true);
            m_animator.SetBool("cartridge", true);
            if (m_GunInfo_MagazinesTime <= 3f)
            {
                music_magazines_down = time + 1f;
                music_magazines_start = time + 1.5f;
                music_magazines_end = time + 2f;
                music_cartridge = time + 3.3f;
            }
            else if (m_GunInfo_MagazinesTime <= 4.5f)
            {
                music_magazines_down = time + 1f;
                music_magazines_start = time + 1.5f;
                music_magazines_end = time + 2f;
                music_cartridge = time + 3.5f;
            }
            else
            {
                music_magazines_down = time + 1f;
                music_magazines_start = time + 1.8f;
                music_magazines_end = time + 3f;
                music_magazines_up = time + 4.4f;
                music_cartridge = time + 5.5f;
            }
        }
        else if (m_GunInfo_Type == enGunInfoType.Gun_Type_3)
        {
            m_animator.SetBool("shootover", false);
            m_animator.SetBool("magazines_down", true);
            if (m_GunInfo_MagazinesTime <= 4.5f)
            {
                music_magazines_down = time + 1f;
                music_magazines_end = time + 2.5f;
            }
            else
            {
                music_magazines_down = time + 1f;
                music_magazines_end = time + 2.5f;
            }
            // Type 3 also ends held fire at once.
            shootover();
        }
        // The reload window, and with it the UI countdown, starts one second later from Update.
        _SetisMagazinesTime = time + 1f;
    }

    /// <summary>
    /// Stores the value and, for types 1 and 2, adjusts the bullet effect's FadeSpeed. Below 1 it
    /// multiplies FadeSpeed by 2 + value, so 0.5 gives x2.5, and repeated sets compound. A value of
    /// 1 or above restores m_StartFadeSpeed. Type 3 is left unchanged.
    /// </summary>
    public float AnimatorSpeed
    {
        get
        {
            return this._oldSpeed;
        }
        set
        {
            this._oldSpeed = value;
            if (this.m_GunInfo_Type == enGunInfoType.Gun_Type_1)
            {
                BulletEffect component = this.m_Gun_Effect.GetComponent<BulletEffect>();
                if (value < 1f)
                {
                    component.FadeSpeed *= 2f + value;
                }
                else
                {
                    component.FadeSpeed = component.m_StartFadeSpeed;
                }
            }
            else if (this.m_GunInfo_Type == enGunInfoType.Gun_Type_2)
            {
                BulletEffect component2 = this.m_Gun_Effect.GetComponent<BulletEffect>();
                if (value < 1f)
                {
                    component2.FadeSpeed *= 2f + value;
                }
                else
                {
                    component2.FadeSpeed = component2.m_StartFadeSpeed;
                }
            }
            else if (this.m_GunInfo_Type == enGunInfoType.Gun_Type_3)
            {
            }
        }
    }

    /// <summary>
    /// Setting false schedules the next allowed shot at Time.time + 1/m_GunInfo_ShootTime, so
    /// ShootTime is a rate in shots per second; setting true clears the deadline.
    /// </summary>
    private bool isShootTime
    {
        get
        {
            return this._isShootTimeOver;
        }
        set
        {
            if (value)
            {
                this._NowShootTime = -1f;
            }
            else
            {
                this._NowShootTime = Time.time + 1f / this.m_GunInfo_ShootTime;
            }
            this._isShootTimeOver = value;
        }
    }

    /// <summary>
    /// Setting false starts a reload: the deadline becomes now + MagazinesTime and the UI countdown
    /// is shown. Type 3 gets a magazines_id of 1, 2 or 3 by the same tiers as magazines; other
    /// types clear _isMagazinesUp so Update can raise magazines_up later. Setting true clears the
    /// deadline.
    /// </summary>
    private bool isMagazinesTime
    {
        get
        {
            return this._isMagazinesTimeOver;
        }
        set
        {
            if (value)
            {
                _NowMagazinesTime = -1f;
                _isMagazinesUp = value;
            }
            else
            {
                _NowMagazinesTime = Time.time + m_GunInfo_MagazinesTime;
                UIInputControl.getInstance.setLoadTime(m_GunInfo_MagazinesTime);
                if (m_GunInfo_Type == enGunInfoType.Gun_Type_3)
                {
                    if (m_GunInfo_MagazinesTime <= 3f)
                    {
                        m_animator.SetInteger("magazines_id", 1);
                    }
                    else if (m_GunInfo_MagazinesTime <= 4.5f)
                    {
                        m_animator.SetInteger("magazines_id", 2);
                    }
                    else
                    {
                        m_animator.SetInteger("magazines_id", 3);
                    }
                }
                else
                {
                    _isMagazinesUp = value;
                }
            }
            _isMagazinesTimeOver = value;
        }
    }
}
