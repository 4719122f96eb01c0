/*
 * Spawns one pop-up per id under this object. Ids 0 to 3 clone m_Type2, ids 4 to 7 clone m_Type1,
 * and any other id is ignored; the id also indexes m_img, so it needs eight textures.
 */
using UnityEngine;

public class GameKillTypeShow : MonoBehaviour {


    public Texture[] m_img;

    public GameObject m_Type1;
    public GameObject m_Type2;

    public void createNew(int id)
    {
        if (id < 0 || id > 7)
        {
            return;
        }

        GameObject obj = null;

        if ((id >= 0) && (id < 4))
        {
            obj = GameObject.Instantiate(m_Type2) as GameObject;
        }
        else
        {
            obj = GameObject.Instantiate(m_Type1) as GameObject;
        }

        obj.transform.parent = transform;
        GameKillType killType = obj.GetComponent<GameKillType>();

        killType.Show(m_img[id]);
    }
}
