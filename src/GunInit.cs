/*
 * Spawns the player's gun prefabs as children of this object when it wakes, naming the first Gun_0
 * and any second one Gun_1. The choice depends on the game mode read from JFPlayerData. The daily
 * map gets only its daily gun. The first kill-map level with KillMapGunUseNum set to "true" gets
 * the main gun plus the tech kill-task gun. Any other case gets the main gun plus the other gun,
 * if JFPlayerData returns one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunInit : MonoBehaviour
{
    /// <summary>
    /// Prefabs for type-1 guns, indexed by gun id minus one, since ids start at 1; the other two
    /// lists work the same way.
    /// </summary>
    public List<GameObject> Type1Guns = new List<GameObject>();

    public List<GameObject> Type2Guns = new List<GameObject>();

    public List<GameObject> Type3Guns = new List<GameObject>();

    private void Awake()
    {
        if (JFPlayerData.Instance.getStartGameType() == MapType.DailyMap)
        {
            GunStruct gunStruct = JFPlayerData.Instance.getDailyGun();
            int gunType = gunStruct.m_gunType;
            int gunId = gunStruct.m_gunId;
            GameObject gameObject = null;
            // The type picks the list and the 1-based id picks the slot, so type 2 id 3 gives
            // Type2Guns[2]. A type outside 1-3 leaves gameObject null and nothing is spawned,
            // while an id outside the list makes the List indexer throw.
            if (gunType == 1)
            {
                gameObject = this.Type1Guns[gunId - 1];
            }
            else if (gunType == 2)
            {
                gameObject = this.Type2Guns[gunId - 1];
            }
            else if (gunType == 3)
            {
                gameObject = this.Type3Guns[gunId - 1];
            }
            if (gameObject != null)
            {
                // Spawned at this object's position and rotation, then parented, so it keeps that
                // world placement.
                GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject, base.transform.position, base.transform.rotation) as GameObject;
                gameObject2.name = "Gun_0";
                gameObject2.transform.parent = base.transform;
            }
        }
        else if (JFPlayerData.Instance.getStartGameType() == MapType.KillMap && PlayerPrefs.GetString("KillMapGunUseNum").Equals("true") && PlayerPrefs.GetString("_level").Equals("1"))
        {
            // First kill-map level with the preference set: the main gun becomes Gun_0 and the
            // kill-task gun becomes Gun_1.
            PlayerGunStruct playerGunStruct = JFPlayerData.Instance.getMainGun();
            GameObject gameObject = null;
            if (playerGunStruct.GunType == 1)
            {
                gameObject = this.Type1Guns[playerGunStruct.GunId - 1];
            }
            else if (playerGunStruct.GunType == 2)
            {
                gameObject = this.Type2Guns[playerGunStruct.GunId - 1];
            }
            else if (playerGunStruct.GunType == 3)
            {
                gameObject = this.Type3Guns[playerGunStruct.GunId - 1];
            }
            if (gameObject != null)
            {
                GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject, base.transform.position, base.transform.rotation) as GameObject;
                gameObject2.name = "Gun_0";
                gameObject2.transform.parent = base.transform;
            }
            GunStruct techKillTaskGun = JFPlayerData.Instance.getTechKillTaskGun();
            gameObject = null;
            if (techKillTaskGun.m_gunType == 1)
            {
                gameObject = this.Type1Guns[techKillTaskGun.m_gunId - 1];
            }
            else if (techKillTaskGun.m_gunType == 2)
            {
                gameObject = this.Type2Guns[techKillTaskGun.m_gunId - 1];
            }
            else if (techKillTaskGun.m_gunType == 3)
            {
                gameObject = this.Type3Guns[techKillTaskGun.m_gunId - 1];
            }
            if (gameObject != null)
            {
                GameObject gameObject3 = UnityEngine.Object.Instantiate(gameObject, base.transform.position, base.transform.rotation) as GameObject;
                gameObject3.name = "Gun_1";
                gameObject3.transform.parent = base.transform;
            }
        }
        else
        {
            // Default case: the main gun, then the other gun only if JFPlayerData returns one.
            PlayerGunStruct gunStruct2 = JFPlayerData.Instance.getMainGun();
            GameObject gameObject = null;
            if (gunStruct2.GunType == 1)
            {
                gameObject = this.Type1Guns[gunStruct2.GunId - 1];
            }
            else if (gunStruct2.GunType == 2)
            {
                gameObject = this.Type2Guns[gunStruct2.GunId - 1];
            }
            else if (gunStruct2.GunType == 3)
            {
                gameObject = this.Type3Guns[gunStruct2.GunId - 1];
            }
            if (gameObject != null)
            {
                GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject, base.transform.position, base.transform.rotation) as GameObject;
                gameObject2.name = "Gun_0";
                gameObject2.transform.parent = base.transform;
            }
            gunStruct2 = null;
            gunStruct2 = JFPlayerData.Instance.getOhterGun();
            if (gunStruct2 != null)
            {
                GameObject gameObject3 = null;
                if (gunStruct2.GunType == 1)
                {
                    gameObject3 = this.Type1Guns[gunStruct2.GunId - 1];
                }
                else if (gunStruct2.GunType == 2)
                {
                    gameObject3 = this.Type2Guns[gunStruct2.GunId - 1];
                }
                else if (gunStruct2.GunType == 3)
                {
                    gameObject3 = this.Type3Guns[gunStruct2.GunId - 1];
                }
                if (gameObject3 != null)
                {
                    GameObject gameObject4 = UnityEngine.Object.Instantiate(gameObject3, base.transform.position, base.transform.rotation) as GameObject;
                    gameObject4.name = "Gun_1";
                    gameObject4.transform.parent = base.transform;
                }
            }
        }
    }
}
