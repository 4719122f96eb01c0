/*
 * Checks every frame for a prop purchase flagged in JFPlayerData. When the player is in the shoot
 * or aim scene, it clears the flag and plays the matching PropAddEffect. Ids 1 to 4 animate
 * effects 0 to 3 with that goods entry's item count, and id 5 animates one effect per entry in the
 * first goods list.
 */
using UnityEngine;

public class PropAddEffectManage : MonoBehaviour {

    public PropAddEffect[] m_propEffect;

	// Use this for initialization
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
        showEffect();
	}

    public void showEffect()
    {
        if (JFPlayerData.Instance.m_isBuyPropSuccess)
        {
            if ((JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene) || (JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene))
            {
                // The flag is cleared before the effect plays, so each purchase animates once.
                // Outside those two scenes the flag stays set until the player enters one of them.
                JFPlayerData.Instance.m_isBuyPropSuccess = false;
                switch (JFPlayerData.Instance.m_isBuyPropId)
                {
                    case 1:
                        m_propEffect[0].showAnima( TSingleton<GoodsManage>.Instance.m_goods[0].getItem1Num());
                        break;
                    case 2:
                        m_propEffect[1].showAnima(TSingleton<GoodsManage>.Instance.m_goods[1].getItem1Num());
                        break;
                    case 3:
                        m_propEffect[2].showAnima(TSingleton<GoodsManage>.Instance.m_goods[2].getItem1Num());
                        break;
                    case 4:
                        m_propEffect[3].showAnima(TSingleton<GoodsManage>.Instance.m_goods[3].getItem1Num());
                        break;
                    case 5:
                        for (int i = 0; i < TSingleton<GoodsManage>.Instance.m_goods[0].m_goodsList.Length; i++)
                        {
                            KeyValueStruct _data = TSingleton<GoodsManage>.Instance.m_goods[0].m_goodsList[i];
                            // Map types start at 1, so type 1 drives m_propEffect[0], and each
                            // entry passes its own value as the count.
                            m_propEffect[_data.getMapType() - 1].showAnima( _data.getMapValue());
                        }
                        break;
                }
            }
        }
       
    }
}
