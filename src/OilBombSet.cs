/*
 * Places oil-drum bombs when the scene starts, using marker points stored in a prefab asset. Daily
 * maps use one of two prefabs chosen by the daily gun. Other maps build the prefab name from the
 * saved unit, map type and level. Each bomb slot is matched by index to a marker child. It is
 * moved there and activated, or deactivated if no marker exists. If the prefab is not found, no
 * bomb is touched.
 */
using UnityEngine;

public class OilBombSet : MonoBehaviour {
    public Transform[] m_Bomb_OilBombs;

    void Start () {
        string levelStr = PlayerPrefs.GetString("_level");
        int mapType = PlayerPrefs.GetInt ("_type");
        int unit = PlayerPrefs.GetInt ("_unit");
        GameObject bombPre = null;
        if (JFPlayerData.Instance.getStartGameType() == MapType.DailyMap) {
            if (JFPlayerData.Instance.getDailyGun().m_gunType == GunType.FuYi)
            {
                bombPre = (Resources.Load("BombPoints_Daily_2") as GameObject);
            }
            else {
                bombPre = (Resources.Load("BombPoints_Daily_1") as GameObject);
            }
        }
        else{
            // Unit 1, map type 2 and level "3" give the name "BombPoints_1_2_3".
            bombPre = Resources.Load ("BombPoints_" + unit + "_" + mapType + "_" + levelStr) as GameObject;
        }

        if (bombPre != null) {
            Transform temp = null;
            for (int i=0; i<m_Bomb_OilBombs.Length; ++i) {
                // The prefab is loaded but never instantiated, so positions are read from the
                // asset's own transforms.
                temp = bombPre.transform.FindChild ("Bomb_youtong_point_" + i);
                if (temp != null) {
                    var bombPoint = temp.GetComponent<OilBombPoint> ();
                    if (bombPoint != null) {
                        m_Bomb_OilBombs [i].GetComponent<EnemyBomb> ().m_isBombPerson = bombPoint.IsBombPerson;
                    }
                    
                    // Markers flagged as on the train are parented to the scene's "Train" object
                    // and copy the local pose, so they ride with it. If no Train exists, the bomb
                    // is still activated but keeps its position.
                    if(bombPoint != null && bombPoint.m_isOnTheTrain){
                        GameObject train = GameObject.Find("Train");
                        if(train !=null){
                            m_Bomb_OilBombs[i].parent = train.transform;
                            m_Bomb_OilBombs [i].localPosition = temp.localPosition;
                            m_Bomb_OilBombs [i].localRotation = temp.localRotation;
                        }
                    }else{
                        m_Bomb_OilBombs [i].position = temp.position;
                        m_Bomb_OilBombs [i].rotation = temp.rotation;
                    }

                    m_Bomb_OilBombs [i].gameObject.SetActive (true);
                    temp = null;
                } else {
                    m_Bomb_OilBombs [i].gameObject.SetActive (false);
                }
            }
        }
    }
}
