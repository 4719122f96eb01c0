/*
 * Holds the game's inspector-assigned textures and text tables, which other panels reach through a
 * lazily found singleton and index into. getInstance searches the scene on first use. If none
 * exists, it logs an error and creates a new object whose arrays are unassigned. Start marks the
 * first object that loads as persistent across scene loads.
 */
using UnityEngine;

public class GoodsList : MonoBehaviour
{
    /// <summary>
    /// Static, so only the first instance whose Start runs is kept across scene loads; later copies
    /// stay tied to their own scene.
    /// </summary>
    private static bool m_hasLoad = false;
    /// <summary>
    /// Reward icons by index; other scripts map bomb, bullet, time and target to 0 to 3, coin to 5,
    /// money to 6 and energy to 7.
    /// </summary>
    public Texture[] m_goodList;
    public string[] m_nameList;
    public string[] m_goodInfoList;
	public string[] m_goodMessageList;
    public Texture[] m_mapsList;
	public Texture[] m_attrWriteList;
	public Texture[] m_attrList;
	public string[] m_attrNameList;
	public string[] m_attrInfoList;
	public string[] m_attrBossInfoList;
	public string[] m_enoughAttrList;

	public Texture[] m_gunType;
	public string[] m_gunInfo;

	public Texture[] m_state;

	public Texture[] m_energy;


	public Texture[] m_AllAttrList;
	public string[] m_AllAttrName;
	public Texture[] m_killTaskName;


	public Texture[] m_gunSnipImage;
	public Texture[] m_gunChongFengImage;
	public Texture[] m_gunZhongjiImage;

	public Texture[] m_region1BossImage;
	public Texture[] m_region1BossImageHui;
	public Texture[] m_region2BossImage;
	public Texture[] m_region2BossImageHui;
	public Texture[] m_region3BossImage;
	public Texture[] m_region3BossImageHui;
	public Texture[] m_region4BossImage;
	public Texture[] m_region4BossImageHui;

    public Texture[] m_libaoImage;
    public Texture[] m_libaoTELVATOImage;
	public Texture[] m_LevelImage;
	public Texture[] m_CoinImage;
	public Texture[] m_MoneyImage;
    private static GoodsList _instance = null;
    public static GoodsList getInstance
    {
        get
        {
            if (_instance == null)
            {
                // Unity's null check also treats a destroyed object as null, so a stale cache
                // triggers a fresh search.
                _instance = (GoodsList)FindObjectOfType(typeof(GoodsList));
                if (_instance == null)
                {
                    Debug.LogError("There needs to be one active GoodsList script on a GameObject in your scene.");
                    // optional: auto create the instance
					_instance = new GameObject("GoodsList").AddComponent(typeof(GoodsList)) as GoodsList;
                }
            }
            return _instance;
        }
    }
   
    
    void Start()
    {
        if (!m_hasLoad)
        {
            m_hasLoad = true;
            DontDestroyOnLoad(gameObject);
            
        }
        
    }
}
