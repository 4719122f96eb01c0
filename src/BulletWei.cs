/*
 * Moves the object forward at m_speed units per second and destroys it after m_lifeTime seconds or
 * once m_dist units are used; with the defaults the lifetime ends it after 5 units.
 */
using UnityEngine;

public class BulletWei : MonoBehaviour
{
	public float m_speed = 10;   //子弹移动速度
	public float m_lifeTime = 0.5f;   //子弹存活时间
    public float m_dist = 1000;

	private Transform m_selfTransform;   //子弹自身
	private float m_spawnTime;  //子弹出现时间

    private bool _isStart = false;

	void Start ()
	{
		m_selfTransform = transform;
		m_spawnTime = Time.time;
        _isStart = true;
	}

	void Update (){

        if (_isStart)
        {
            // Scaled deltaTime and Time.time stop while timeScale is 0, freezing movement and
            // lifetime alike.
            m_selfTransform.position += m_selfTransform.forward * m_speed * Time.deltaTime;
            m_dist -= m_speed * Time.deltaTime;
            //当子弹存活时间大于子弹存活时间 删除子弹
            if (Time.time > m_spawnTime + m_lifeTime || m_dist < 0)
            {
                // Clearing _isStart stops movement and a second Destroy until the object is
                // removed.
                _isStart = false;
                Destroy(gameObject);
            }
        }
	}
}
