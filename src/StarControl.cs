/*
 * Shows a row of star textures for one upgrade attribute and plays a sprite animation when its
 * level rises. showStar sets the first num stars active and the rest empty. LevelUpStar lights one
 * star and plays m_ani over it, and Update hides m_ani once its animation stops. LevelUpAllStar
 * plays a separate copy of the animation on every star. Both showStar and LevelUpStar cap the
 * level at 5 and record it in old_satrNum, so LevelUpStar called again with the same level does
 * nothing.
 */
using UnityEngine;

public class StarControl : MonoBehaviour {
    public UITexture[] stars;
    public Texture star_active;
    public Texture star_null;

    public UISprite m_ani;

    /// <summary>
    /// The last star count shown; LevelUpStar compares against it and skips replaying for an
    /// unchanged level.
    /// </summary>
    int old_satrNum;
    /// <summary>
    /// Set while the single m_ani animation plays; Update polls it so that m_ani is hidden when the
    /// animation ends.
    /// </summary>
    bool m_isLevelUp=false;

    void Update()
    {
        if (m_isLevelUp)
        {
            if (m_ani.GetComponent<UISpriteAnimation>().isPlaying == false)
            {
                m_ani.gameObject.SetActive(false);
                m_isLevelUp = false;
            }
        }
    }

    public void showStar(int num)
    {
        if (num >= 5)
        {
            num = 5;
        }
        old_satrNum = num;
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < num)
            {
                stars[i].mainTexture = star_active;
            }
            else
            {
                stars[i].mainTexture = star_null;
            }
        }
    }

    public void LevelUpStar(int num)
    {
        if (num >= 5)
        {
            num = 5;
        }
        if (old_satrNum == num)
        {
            return;
        }
        old_satrNum = num;
        m_isLevelUp = true;
        // Example: level 3 places the animation on stars[2], the third star. Only that star's
        // texture changes; the others keep what showStar set.
        m_ani.transform.position = stars[num - 1].transform.position;
        m_ani.gameObject.SetActive(true);
        m_ani.GetComponent<UISpriteAnimation>().Play();
        stars[old_satrNum - 1].mainTexture = star_active;
    }

    public void LevelUpAllStar()
    {
        old_satrNum = 5;
        for (int i = 0; i < 5; i++)
        {
            // Each star gets its own copy parented to it. Update only watches m_ani, so these
            // copies are never hidden by it.
            GameObject play=GameObject.Instantiate(m_ani.gameObject) as GameObject;
            play.transform.parent = stars[i].transform;
            play.transform.localPosition = Vector3.zero;
            play.transform.localScale = Vector3.one;
            play.SetActive(true);
            play.GetComponent<UISpriteAnimation>().Play();
            stars[i].mainTexture = star_active;
        }
    }

}
