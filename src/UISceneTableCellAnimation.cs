// UnityEngine
using UnityEngine;


/// <summary>
/// One row of an achievement table. Start reads the row's achievement by an id taken from the
/// GameObject name, fills in name, description, progress bar and reward icons, and sets the row's
/// state. Achievement_Item claims the reward, while setPanel, Height and ReSetY resize or shift the
/// row as the table animates.
/// </summary>
public class UISceneTableCellAnimation : MonoBehaviour 
{
    public UIWidget m_TableCellWidget;
    private UIPanel m_selfPanel;
       
    public UIPanel                      m_RectPanel;
    public UILabel                      m_NameLabel;
    public UILabel                      m_InfoLabel;
    public UILabel                      m_PressLabel;
    public UIButton                     m_GetBtn;
    public UIAtlas                      m_GetBtnAtlas;
    public UIAtlas                      m_GotBtnAtlas;
    
    public Transform                    m_BloodTexture;
    
    public GameObject                   m_BloodMax;
    
    public GameObject                   m_BloodMaxEffect;
    private UISceneTableEffect          m_BloodMaxPlayEffect;
    
    public UISprite                     m_BackGroundSprite;
    public UIAtlas                      m_BackGround_Enable;
    public UIAtlas                      m_BackGround_Disable;
    public UIAtlas                      m_BackGround_Got;
    
    private int                         _Id;
    public UITexture[]                  m_Prop;
    public UILabel[]                    m_PropLabel;
    private GoodsList                   m_GoodsList;
    
    /// <summary>
    /// Reused for clip offsets; only y is ever written, so x stays 0.
    /// </summary>
    private Vector2                     tmpOffsetVec = new Vector2(0f, 0f);
    private int                         _AchievementStatus = 1;
    
    /// <summary>
    /// Reward ids and counts, compacted in display order by Start and passed on when the reward is
    /// claimed.
    /// </summary>
    private int[]                       m_PropsId;
    private int[]                       m_PropsNum;
    
    void Start () 
    {
        m_selfPanel = this.GetComponent<UIPanel>();
        
        m_GoodsList = GoodsList.getInstance;
        
        m_BloodMaxPlayEffect = m_BloodMaxEffect.GetComponent<UISceneTableEffect>();

        // Drops the first two characters of the object name and parses the rest, e.g. a remainder
        // of "12" gives id 12; a non-numeric remainder makes int.Parse throw.
        _Id = int.Parse(this.gameObject.name.Remove(0,2));

        // _Id serves both as the index into the achievement table and as the key for the
        // player-data queries below.
        AchievementItem  t_achieveItem    = TSingleton<AchievementManage>.Instance.m_achievement[_Id];
        JFPlayerData     t_player         = JFPlayerData.Instance;
        
        m_NameLabel.text = t_achieveItem.name;

        float t_value       = t_player.getAchievementValue(_Id); 
        float t_maxValue    = t_player.getAchievementMaxValue(_Id); 
        
        m_PressLabel.text = t_value + "/" + t_maxValue;
        // Bar width is progress over maximum, e.g. 3 of 10 gives an x scale of 0.3; this is float
        // division, so a maximum of 0 yields infinity or NaN instead of throwing.
        m_BloodTexture.localScale = new Vector3(t_value/t_maxValue,1f,1f);

        m_InfoLabel.text = t_achieveItem.desc;
        // Runs the status setter, which picks the visible widgets and background atlas.
        setAchievementStatus = t_player.getAchievementType(_Id);
        
        
        int t_eggNum        = t_achieveItem.getBombNum();   
        int t_skillNum      = t_achieveItem.getSpecialNum();        
        int t_timeNum       = t_achieveItem.getTimeNum();   
        int t_commanderNum  = t_achieveItem.getTargetFind();
        int t_goldCoinNum   = t_achieveItem.getCoin();
        int t_diamondNum    = t_achieveItem.getMoneyNum();
        int t_energyNum     = t_achieveItem.getEnergy();
        
        // Seven reward kinds are checked in a fixed order, and each nonzero one fills the next
        // free slot. The kinds use m_goodList indexes 0, 1, 2, 3, 5, 6 and 7, so index 4 is never
        // shown here. E.g. only 100 coins and 5 energy put coins in slot 0 (id 5, "x100") and
        // energy in slot 1 (id 7), leaving a count of 2.
        int[] t_goodsId     = new int[7];
        int[] t_goodsNum    = new int[7];
        
        int t_goodsNumId      = 0;

        if ( t_eggNum > 0 )
        {
            m_Prop[t_goodsNumId].mainTexture = m_GoodsList.m_goodList[0];
            m_PropLabel[t_goodsNumId].text = "x" + t_eggNum.ToString();
            
            t_goodsId[t_goodsNumId]    = 0;
            t_goodsNum[t_goodsNumId]   = t_eggNum;
            
            t_goodsNumId ++;
        }
        
        if ( t_skillNum > 0 )
        {
            m_Prop[t_goodsNumId].mainTexture = m_GoodsList.m_goodList[1];
            m_PropLabel[t_goodsNumId].text = "x" + t_skillNum.ToString();
            
            t_goodsId[t_goodsNumId]    = 1;
            t_goodsNum[t_goodsNumId]   = t_skillNum;
            
            t_goodsNumId ++;
        }
        
        if ( t_timeNum > 0 )
        {
            m_Prop[t_goodsNumId].mainTexture = m_GoodsList.m_goodList[2];
            m_PropLabel[t_goodsNumId].text = "x" + t_timeNum.ToString();
            
            t_goodsId[t_goodsNumId]    = 2;
            t_goodsNum[t_goodsNumId]   = t_timeNum;
            
            t_goodsNumId ++;
        }
        
        if ( t_commanderNum > 0 )
        {
            m_Prop[t_goodsNumId].mainTexture = m_GoodsList.m_goodList[3];
            m_PropLabel[t_goodsNumId].text = "x" + t_commanderNum.ToString();
            
            t_goodsId[t_goodsNumId]    = 3;
            t_goodsNum[t_goodsNumId]   = t_commanderNum;
            
            t_goodsNumId ++;
        }
        
        if ( t_goldCoinNum > 0 )
        {
            m_Prop[t_goodsNumId].mainTexture = m_GoodsList.m_goodList[5];
            m_PropLabel[t_goodsNumId].text = "x" + t_goldCoinNum.ToString();
            
            t_goodsId[t_goodsNumId]    = 5;
            t_goodsNum[t_goodsNumId]   = t_goldCoinNum;
            
            t_goodsNumId ++;
        }
        
        if ( t_diamondNum > 0 )
        {
            m_Prop[t_goodsNumId].mainTexture = m_GoodsList.m_goodList[6];
            m_PropLabel[t_goodsNumId].text = "x" + t_diamondNum.ToString();
            
            t_goodsId[t_goodsNumId]    = 6;
            t_goodsNum[t_goodsNumId]   = t_diamondNum;
            
            t_goodsNumId ++;
        }
        
        if ( t_energyNum > 0 )
        {
            m_Prop[t_goodsNumId].mainTexture = m_GoodsList.m_goodList[7];
            m_PropLabel[t_goodsNumId].text = "x" + t_energyNum.ToString();
            
            t_goodsId[t_goodsNumId]    = 7;
            t_goodsNum[t_goodsNumId]   = t_energyNum;
            
            t_goodsNumId ++;
        }
        
        // Trimmed to the filled count so the claim popup receives only real rewards.
        m_PropsId   = new int[t_goodsNumId];
        m_PropsNum  = new int[t_goodsNumId];
        
        for ( int i = 0 ; i < t_goodsNumId ; i ++)
        {
            m_PropsId[i]    = t_goodsId[i];
            m_PropsNum[i]   = t_goodsNum[i];
        }
        
        // Only the first three slots are hidden when unused; with two rewards slot 2 hides, and
        // with none all three hide.
        for ( int i = t_goodsNumId  ; i < 3 ; i++ )
        {
            m_Prop[i].gameObject.SetActive(false);
            m_PropLabel[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes progress and state from player data after an outside change; the reward slots set
    /// in Start are left alone.
    /// </summary>
    public void ClickInUpdate()
    {
        JFPlayerData     t_player         = JFPlayerData.Instance;
    
        float t_value       = t_player.getAchievementValue(_Id); 
        float t_maxValue    = t_player.getAchievementMaxValue(_Id);
         
        m_PressLabel.text   = t_value + "/" + t_maxValue;
        m_BloodTexture.localScale = new Vector3(t_value / t_maxValue, 1f, 1f);

        setAchievementStatus = t_player.getAchievementType(_Id);
    }
    
    /// <summary>
    /// Resizes the row to nScaleHeight and fades its content to fPress; e.g. 100 gives the row
    /// panel a 105-high clip rect offset by -52.5 and the content panel a 100-high rect offset by
    /// -50, so both clip regions extend downward from the panel origin.
    /// </summary>
    public void setPanel ( float nScaleHeight , float fPress )
    {
        // A 0.001-second tween sets the widget height almost at once, and updateTable makes the
        // parent NGUI table reposition.
        TweenHeight.Begin(m_TableCellWidget, 0.001f, (int)nScaleHeight).updateTable = true;

        m_selfPanel.SetRect(0f, 0f, m_selfPanel.GetViewSize().x, nScaleHeight + 5f);

        tmpOffsetVec.y = -(nScaleHeight + 5f ) * 0.5f;
        m_selfPanel.clipOffset = tmpOffsetVec;
        
        m_RectPanel.SetRect(0f, 0f, m_RectPanel.GetViewSize().x, nScaleHeight);

        tmpOffsetVec.y = -nScaleHeight * 0.5f;
        m_RectPanel.clipOffset = tmpOffsetVec;
        
        m_RectPanel.alpha = fPress;
    }
    
    /// <summary>
    /// The setter applies the same layout as setPanel, with a 6-unit margin instead of 5, and hides
    /// the content panel with alpha 0; the getter reads the widget height.
    /// </summary>
    public  float Height
    {
        get    
        { 
            return m_TableCellWidget.height; 
        }   
        set    
        { 
            m_TableCellWidget.height = (int)(value);
            
            m_selfPanel.SetRect(0f, 0f, m_selfPanel.GetViewSize().x, value + 6f);

            tmpOffsetVec.y = -(value + 6f ) * 0.5f;
            m_selfPanel.clipOffset = tmpOffsetVec;
            
            m_RectPanel.SetRect(0f, 0f, m_RectPanel.GetViewSize().x, value);
            
            tmpOffsetVec.y = -value * 0.5f;
            m_RectPanel.clipOffset = tmpOffsetVec;
            
            m_RectPanel.alpha = 0f;
        }     
    }
    
    public int setAchievementStatus
    {
        get
        {
            return _AchievementStatus;
        }
        set         //0为不可点，1为可点，2为已完成
        {
            // Values other than 0, 1 and 2 leave every widget unchanged.
            if ( value == 0)
            {
                m_BloodTexture.gameObject.SetActive(true);
                this.m_BloodMax.SetActive(false);
                m_BloodMaxEffect.SetActive(false);
                m_GetBtn.gameObject.SetActive(false);
                
                m_BackGroundSprite.atlas = m_BackGround_Disable;
            }
            else if ( value == 1)
            {
                m_BloodTexture.gameObject.SetActive(false);
                this.m_BloodMax.SetActive(true);
                m_BloodMaxEffect.SetActive(true);
                // Starts the looping scale pulse on the max-progress effect.
                m_BloodMaxPlayEffect.play();
                if ( !m_GetBtn.gameObject.activeSelf )
                {
                    m_GetBtn.gameObject.SetActive(true);
                }
                
                m_GetBtn.enabled = true;
                m_GetBtn.GetComponent<UISprite>().atlas = m_GetBtnAtlas;
                
                m_BackGroundSprite.atlas = m_BackGround_Enable;
            }
            else if ( value == 2)
            {
                m_BloodTexture.gameObject.SetActive(false);
                this.m_BloodMax.SetActive(true);
                m_BloodMaxEffect.SetActive(false);
                if ( !m_GetBtn.gameObject.activeSelf )
                {
                    m_GetBtn.gameObject.SetActive(true);
                }
                
                // The collider is also switched off so the claimed button stops taking clicks.
                m_GetBtn.isEnabled = false;
                m_GetBtn.GetComponent<BoxCollider>().enabled = false;
                m_GetBtn.GetComponent<UISprite>().atlas = m_GotBtnAtlas;
                
                m_BackGroundSprite.atlas = m_BackGround_Got;
            }
        }       
    }
    
    public void Achievement_Item()
    {    
        JFPlayerData t_player = JFPlayerData.Instance;
        // The claim is recorded before the state is re-read, so the row already shows its finished
        // look when the reward popup opens.
        t_player.getAchievement(_Id);
        setAchievementStatus = t_player.getAchievementType(_Id);
        
        UISwitchInputControl.getInstance.showGetGoods(m_PropsId,m_PropsNum,0);
        UISwitchInputControl.getInstance.AchievementUpdate();
        
        // Counts claims in PlayerPrefs: the first claim sets 1, the next three raise it to 4, and
        // the fifth shows an interstitial ad and resets it to 0, so an ad appears on every fifth
        // claim.
        if (PlayerPrefs.HasKey("achievementNumber"))
        {
            int num = PlayerPrefs.GetInt("achievementNumber");
            Debug.Log("num=="+num);
            if (num == 4)
            {
                AdsManager.ShowIntervalAds(eAdPos.achievement,null);
                PlayerPrefs.SetInt("achievementNumber", 0);
            }
            else
            {
                num++;
                PlayerPrefs.SetInt("achievementNumber", num);
            }
        }
        else
        {
            PlayerPrefs.SetInt("achievementNumber", 1);
        }
    }
    
    /// <summary>
    /// Moves the background up by y and the content panel down by y, then adds y to each active
    /// transform under the content panel.
    /// </summary>
    public void ReSetY(float y)
    {
        Vector3 t_move = new Vector3(0f, y, 0f);
        
        this.m_BackGroundSprite.transform.localPosition += t_move;
        this.m_RectPanel.transform.localPosition -= t_move;
        
        // The returned array includes the panel's own transform, so the panel ends back where it
        // started, while each descendant moves by y in its own local space and nested ones move
        // further in world space.
        Transform[] t_allTransform = this.m_RectPanel.transform.GetComponentsInChildren<Transform>();
        foreach ( Transform trans in t_allTransform )
        {
            trans.localPosition += t_move;
        }
    }
}
