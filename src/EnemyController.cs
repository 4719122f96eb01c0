/*
 * Sets up a level's enemy spawn points at startup and plays a one-off delayed sound. Start reads
 * the level, type and unit from PlayerPrefs and instantiates the matching place, way and spawn
 * point prefabs. It then finds every object tagged bornPoint and gives its BornEnemy component
 * move and patrol point arrays, route names and the nav area mask, storing each in Borns keyed by
 * discovery order. Spawn points that share a heavy gun number share one instantiated gun. Other
 * scripts reach the single instance through getInstance and read spawn data through Borns and
 * getGameTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyController : MonoBehaviour
{

    private const int ENEMYNUM = 15;
    public GameObject[] m_spawonPoints;
    private Dictionary<string, Enemy> m_enemies;
    private Dictionary<int, Enemy> m_motoEnemies;
    private Dictionary<int, BornEnemy> m_borns;
    public Dictionary<string, Enemy> Enemies { get { return m_enemies; } }
    public Dictionary<int, Enemy> MotoEnemies { get { return m_motoEnemies; } }
    public Dictionary<int, BornEnemy> Borns { get { return m_borns; } }
    public int m_EnemyId;
    private int m_enemyCount;

    private bool _enemyFindPlayer = false;

    //每个出生点上面分配的敌人的巡逻路径点
    public Transform[] p_transform;
    //每个出生点分配的敌人的位置点（静止站立位置）
    public Transform[] x_transform;

    public bool isPlay;

    private bool hasPlay;

    public Vector3 m_playPoint;
    public AudioClip m_clip;

    public bool m_enemyFindPlayer
    {
        get { return _enemyFindPlayer; }
        set
        {
            // Only a change of value does anything, and only a change from false to true calls
            // shootMusic, so setting true several times in a row plays it once.
            if (_enemyFindPlayer != value)
            {
                if (value)
                {
                    UIInputControl.getInstance.shootMusic();
                }
                _enemyFindPlayer = value;
            }
        }
    }
    private Dictionary<int, Transform> OneHeavyGuns;
    static EnemyController instance;
    public static EnemyController getInstance
    {
        get
        {
            // The instance is looked up lazily and cached; if no EnemyController exists the getter
            // returns null and searches again on the next call.
            if (instance == null)
            {
                instance = (EnemyController)FindObjectOfType(typeof(EnemyController));
            }
            return instance;
        }
    }
    public int nNavAreaMaskValue = 1;
    void Start()
    {
        m_enemyCount = 0;
        m_enemies = new Dictionary<string, Enemy>();
        m_borns = new Dictionary<int, BornEnemy>();
        OneHeavyGuns = new Dictionary<int, Transform>();
        m_motoEnemies=new Dictionary<int, Enemy>();
        int index = 0;
        string level = PlayerPrefs.GetString("_level");
        int type = PlayerPrefs.GetInt("_type");
        int unit = PlayerPrefs.GetInt("_unit");
        // Without a level nothing is loaded and the dictionaries stay empty, so getGameTime then
        // returns -1.
        if (level == null || level == string.Empty)
        {
            Debug.LogError("关卡错误");
            return;
        }
        GameObject go_placePoints = null;
        GameObject go_wayPoints = null;
        GameObject go_spawnPoints = null;
        // Types 4 and 3 pick prefabs by level alone; any other type also uses unit and type, e.g.
        // unit 2, type 1 and level "5" load PlacePoints_2_1_5.
        if (type == 4)
        {
            go_placePoints = Instantiate(Resources.Load("PlacePoints_Kill_" + level)) as GameObject;
            go_wayPoints = Instantiate(Resources.Load("WayPoints_Kill_" + level)) as GameObject;
            go_spawnPoints = Instantiate(Resources.Load("SpawnPoints_Kill_" + level)) as GameObject;
        }
        else if (type == 3)
        {
            go_placePoints = Instantiate(Resources.Load("PlacePoints_Daily_" + level)) as GameObject;
            go_wayPoints = Instantiate(Resources.Load("WayPoints_Daily_" + level)) as GameObject;
            go_spawnPoints = Instantiate(Resources.Load("SpawnPoints_Daily_" + level)) as GameObject;
        }
        else
        {
            go_placePoints = Instantiate(Resources.Load("PlacePoints_" + unit + "_" + type + "_" + level)) as GameObject;
            go_wayPoints = Instantiate(Resources.Load("WayPoints_" + unit + "_" + type + "_" + level)) as GameObject;
            go_spawnPoints = Instantiate(Resources.Load("SpawnPoints_" + unit + "_" + type + "_" + level)) as GameObject;
        }
        // A failed load stops setup before any spawn point is registered.
        if (!go_placePoints)
        {
            Debug.LogError("PlacePoints 加载错误");
            return;
        }
        if (!go_wayPoints)
        {
            Debug.LogError("WayPoints 加载错误");
            return;
        }
        if (!go_spawnPoints)
        {
            Debug.LogError("SpawnPoints 加载错误");
            return;
        }
	

        GameObject enemies_WayPointsFolder=null;

        // These tag searches run after the three prefabs above are instantiated.
        m_spawonPoints = GameObject.FindGameObjectsWithTag("bornPoint");
        for (int i = 0; i < m_spawonPoints.Length; i++)
        {
            // Spawn point names carry a 1-based number after the first underscore; a name like X_3
            // gives num 2, which selects the tags enemyp3 and enemyx3 and the route names
            // patrolWay3 and fightWay3.
            int num = int.Parse(m_spawonPoints[i].transform.name.Split('_')[1])-1;
            GameObject[] pList = GameObject.FindGameObjectsWithTag("enemyp"+(num+1));
            // A fresh array is built for each spawn point, so each BornEnemy keeps its own points;
            // the public field ends up holding the last spawn point's arrays.
            p_transform = new Transform[pList.Length];
            for (int p = 0; p < pList.Length; p++)
            {

                // Each point is placed by the number in its own name, so the array follows name
                // order rather than search order; a point named P_1 lands in slot 0.
                int k = int.Parse(pList[p].transform.name.Split('_')[1]) - 1;
                p_transform[k] = pList[p].transform;
            }
            GameObject[] xList = GameObject.FindGameObjectsWithTag("enemyx"+(num+1));
            x_transform = new Transform[xList.Length];
            for (int x = 0; x < xList.Length; x++)
            {

                int k = int.Parse(xList[x].transform.name.Split('_')[1]) - 1;
                x_transform[k] = xList[x].transform;
            }

            BornEnemy ground = m_spawonPoints[i].GetComponent<BornEnemy>();
            ground.m_bornId = num;
            ground.m_enemyController = this;
            ground.moveWayPoints = p_transform;
            ground.patrolWayPoints = x_transform;
            ground.m_patrolWayName = "patrolWay" + (num + 1);
            ground.m_fightWayName = "fightWay" + (num + 1);
            ground.NavAreaMaskValue = nNavAreaMaskValue;
            // Keys run 0, 1, 2 in discovery order, which getGameTime relies on when it indexes by
            // position.
            m_borns.Add(index, ground);
            // A negative gun number means no heavy gun. The first spawn point with a given number
            // and a non-null m_item creates the gun, and later spawn points with the same number
            // reuse its transform.
            if (ground.m_UseOneHeavyGunNum >= 0)
            {
                if (OneHeavyGuns.ContainsKey(ground.m_UseOneHeavyGunNum))
                {
                    ground.m_UseOneHeavyGunTransform = OneHeavyGuns[ground.m_UseOneHeavyGunNum];
                }
                else if (ground.m_item != null)
                {
                    if (enemies_WayPointsFolder == null)
                    {
                        // The parent folder is searched only once, when the first gun is created.
                        enemies_WayPointsFolder = GameObject.FindGameObjectWithTag("enemies");
                    }
                    GameObject enemyGun = Instantiate(ground.m_item,ground.m_boxPosition, ground.transform.rotation) as GameObject;
					enemyGun.transform.Rotate(ground.m_rotate);
                    enemyGun.transform.parent = enemies_WayPointsFolder.transform;
                    enemyGun.GetComponent<EnemyHeavyGun>().setBulletGunRotate(ground.m_boxAddRotate);
                    ground.m_UseOneHeavyGunTransform = enemyGun.transform;
                    OneHeavyGuns.Add(ground.m_UseOneHeavyGunNum, enemyGun.transform);
                }
            }
            index++;
            m_enemyCount++;
        }
    }
    private float m_backtime = -1.0f;
    private float m_contime = 2f;

    // Update is called once per frame
    void Update()
    {

        if (isPlay)
        {
            isPlay = false;
            m_backtime = Time.time;
        }
        // m_backtime stays -1 until isPlay is set, and hasPlay limits playback to once: the clip
        // plays m_contime (2) seconds after isPlay, e.g. isPlay seen at 10.0s plays at 12.0s, and
        // only if the audioMusic preference is 0.
        if (hasPlay==false&&m_backtime != -1f && (Time.time - m_backtime) >= m_contime)
        {
            if (PlayerPrefs.GetInt("audioMusic") == 0 && m_clip)
            {
                AudioSource.PlayClipAtPoint(m_clip, m_playPoint, 0.1f);
            }
            hasPlay = true;
        }
    }
    /// <summary>
    /// Returns m_notShootEnemyShootTime of the spawn point whose m_bornId is 0, the one named with
    /// _1, or -1 if Start has not built the table or no such point exists.
    /// </summary>
    public float getGameTime()
    {
        if (m_borns != null)
        {
            for (int i = 0; i < m_borns.Count; i++)
            {
                if (m_borns[i].m_bornId == 0)
                {
                        return    m_borns[i].m_notShootEnemyShootTime;
                }
            }
        }
        return -1;
    }

}
