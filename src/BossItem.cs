/*
 * A card for one boss job in the current map region. On Start it reads the job's name and
 * description, then marks the card as cleared, current or locked by comparing its index with the
 * player's one-based MapBlackOps progress. On its first Update it picks its boss image from
 * preloaded arrays in GoodsList. The creating manager sets m_id before Start and drives the card's
 * size each frame through setScl.
 */
using UnityEngine;
using System.Collections;

public class BossItem : MonoBehaviour {
    public UILabel lb_name;
    public UILabel lb_des;
    public UITexture tex_cha;
    public UITexture tex_image;
    public UITexture tex_kuang;
    public Texture[] texture_kuang;
    public int m_id;
    public UITexture tex_suo;
    public bool m_hasload = false;
    private SmallMapStruct m_mapInfo;
    void Start() {
        // Start applies the stored scale: 0.8 by default, or the last value if setScl has already
        // run.
        this.transform.localScale = new Vector3(m_last, m_last, 1);
        m_mapInfo = TSingleton<MapManage>.Instance.m_map[JFPlayerData.Instance.MapRegion - 1].m_snipJob[this.m_id];
        this.lb_name.text = m_mapInfo.getSnipName();
        this.lb_des.text = m_mapInfo.getSnipDes();
        // Example: MapBlackOps 3 gives maxOps 2. Jobs 0 and 1 show tex_cha with frame 0, job 2
        // shows neither mark with frame 1, and jobs 3 and up show the lock with frame 1.
        int maxOps = JFPlayerData.Instance.MapBlackOps - 1;
        if (this.m_id < maxOps) {
            tex_cha.enabled = true;
            tex_suo.enabled = false;
            this.tex_kuang.mainTexture = texture_kuang[0];
        } else if (this.m_id > maxOps) {
            tex_cha.enabled = false;
            tex_suo.enabled = true;
            this.tex_kuang.mainTexture = texture_kuang[1];
        } else {
            tex_cha.enabled = false;
            tex_suo.enabled = false;
            this.tex_kuang.mainTexture = texture_kuang[1];
        }
    }

    private float m_last = 0.8f;
    public void setScl(float scl) {
        // An unchanged value returns early, so a steady scale does not rewrite the transform every
        // frame.
        if (scl == m_last) {
            return;
        }
        m_last = scl;
        this.transform.localScale = new Vector3(scl, scl, 1);
    }

    void Update() {
        loadBossImage();
    }

    private IEnumerator loadBoss() {
        string url = string.Empty;
        int level = JFPlayerData.Instance.MapBlackOps - 1;
        int reg = JFPlayerData.Instance.MapRegion;
        if (m_id < level) {
            url = FileManage.GetSystemPath() + "/bossImage/huijpg/" + reg + "-" + (m_id + 1) + ".jpg";
        } else {
            url = FileManage.GetSystemPath() + "/bossImage/sejpg/" + reg + "-" + (m_id + 1) + ".jpg";
        }
        WWW www = new WWW(url);
        yield return www;
        tex_image.mainTexture = www.texture;
    }

    public void loadBossImage() {
        // m_hasload makes the image load run once per card, whether it is triggered by Update or
        // by the manager's loadOther.
        if (m_hasload) {
            return;
        }
        m_hasload = true;
        int level = JFPlayerData.Instance.MapBlackOps - 1;
        int reg = JFPlayerData.Instance.MapRegion;
        // Jobs below the current one take the ...Hui arrays, and the current and later jobs take
        // the other arrays. A region outside 1 to 4 leaves the texture unchanged.
        if (m_id < level) {
            switch (reg) {
                case 1:
                    tex_image.mainTexture = GoodsList.getInstance.m_region1BossImageHui[m_id];
                    break;
                case 2:
                    tex_image.mainTexture = GoodsList.getInstance.m_region2BossImageHui[m_id];
                    break;
                case 3:
                    tex_image.mainTexture = GoodsList.getInstance.m_region3BossImageHui[m_id];
                    break;
                case 4:
                    tex_image.mainTexture = GoodsList.getInstance.m_region4BossImageHui[m_id];
                    break;
            }
        } else {
            switch (reg) {
                case 1:
                    tex_image.mainTexture = GoodsList.getInstance.m_region1BossImage[m_id];
                    break;
                case 2:
                    tex_image.mainTexture = GoodsList.getInstance.m_region2BossImage[m_id];
                    break;
                case 3:
                    tex_image.mainTexture = GoodsList.getInstance.m_region3BossImage[m_id];
                    break;
                case 4:
                    tex_image.mainTexture = GoodsList.getInstance.m_region4BossImage[m_id];
                    break;
            }
        }
    }

    public void shouldLoad() {
    }

    public void calLoad() {
    }
}
