using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Explosive (oil barrel, grenade, air-strike bomb, a bomb carried by an enemy). Explode shows the
/// effect and sound at once and hurts the enemies within m_distance a frame later, so the
/// m_fireDistance and m_deathType its callers set right after Explode are the ones used.
/// </summary>
public class EnemyBomb : MonoBehaviour {

	public enum BombType {
		enOil,		//油桶、油箱
		enEnemy	//敌人自己的炸弹
	}

	public BombType m_BombType = BombType.enOil;
	public EnumDeath m_deathType = EnumDeath.BombDeath;
	//爆炸范围
	public float m_distance = 8f;
	//开枪的距离，记入击杀数据
	public float m_fireDistance;
	public GameObject m_effect;
	public float m_effectTime = 3f;
	public AudioClip m_audioClip;
	//是否炸到人质
	public bool m_isBombPerson;
	//爆炸后多久删除自己，小于0不删除
	public float m_destoryTime = -1f;

	private bool m_hasExplode;
	private Vector3 m_bombPoint;

	/// <summary>
	/// Sets the bomb off once; hitBy, when given, is where it goes off. With isCast false only the
	/// effect and sound play.
	/// </summary>
	public void Explode(Transform hitBy, bool isCast){
		if (m_hasExplode){
			return;
		}
		m_hasExplode = true;
		m_bombPoint = hitBy != null ? hitBy.position : transform.position;
		if (m_effect != null){
			GameObject eff = Instantiate(m_effect, m_bombPoint, Quaternion.identity) as GameObject;
			Destroy(eff, m_effectTime);
		}
		if (m_audioClip != null && PlayerPrefs.GetInt("audioMusic") == 0){
			AudioSource.PlayClipAtPoint(m_audioClip, m_bombPoint);
		}
		// A shot bomb is spent: its bomb colliders take no more hits.
		foreach (Collider col in GetComponentsInChildren<Collider>()){
			if (col.tag.StartsWith("bomb_")){
				col.enabled = false;
			}
		}
		StartCoroutine(doExplode(isCast));
	}

	IEnumerator doExplode(bool isCast){
		yield return null;
		if (isCast){
			foreach (EnemyHealth eh in getEnemiesInRange()){
				eh.CastBlood(eh.Blood, getDeathType(), m_fireDistance);
			}
		}
		if (m_destoryTime >= 0f){
			Destroy(gameObject, m_destoryTime);
		}
	}

	/// <summary>
	/// Kill prediction before the shot plays out: marks each enemy in range as it would be hit.
	/// </summary>
	public void testBomb(){
		if (m_hasExplode){
			return;
		}
		m_bombPoint = transform.position;
		foreach (EnemyHealth eh in getEnemiesInRange()){
			eh.TestCastBlood(eh.Blood, (int)getDeathType());
		}
	}

	// An enemy's own bomb is not the player's bomb kill.
	EnumDeath getDeathType(){
		return m_BombType == BombType.enEnemy ? EnumDeath.BombEnemyDeath : m_deathType;
	}

	/// <summary>
	/// Living enemies within m_distance of the bomb; hostages only when the bomb is an enemy's or
	/// m_isBombPerson is set.
	/// </summary>
	List<EnemyHealth> getEnemiesInRange(){
		List<EnemyHealth> list = new List<EnemyHealth>();
		foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values){
			if (enemy == null || enemy.m_enemyHealth == null || enemy.m_enemyHealth.m_IsDeath || enemy.m_enemyHealth.Blood <= 0f){
				continue;
			}
			if (enemy.m_enemyType == EnemyTypeEnum.Person && !m_isBombPerson && m_BombType != BombType.enEnemy){
				continue;
			}
			if (GameFunc.getInstance.GameDistance(enemy.transform.position, m_bombPoint) <= m_distance){
				list.Add(enemy.m_enemyHealth);
			}
		}
		return list;
	}
}
