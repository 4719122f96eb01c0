/*
 * Shows the player's rank title and badge, with two levels per rank.
 */
using UnityEngine;

public class levelInfo : MonoBehaviour
{
    public UITexture m_levelTex;
    public UILabel m_LevelLabel;

    string[] levels = new string[]       {
        "列兵","上等兵","下士","中士","上士","少尉","中尉","上尉","少校","中校","上校","少将","中将","上将","元帅"
    };

    void Start()
    {
        int m_level = JFPlayerData.Instance.Level;
        // Truncation groups levels in pairs: levels 1 and 2 give 0, level 5 gives 2, level 30
        // gives 14.
        m_level = (int)((m_level - 1) * 0.5f);
        // Clamped to 14, the last title and badge.
        m_level = m_level > 14 ? 14 : m_level;
        m_LevelLabel.text = levels[m_level];
        m_levelTex.mainTexture = GoodsList.getInstance.m_LevelImage[m_level];
    }

    public void closeItem()
    {
        gameObject.SetActive(false);
    }
}
