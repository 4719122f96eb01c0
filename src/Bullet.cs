/*
 * Spins the visible bullet model about its local Y axis each frame by m_addVec. CameraRun must run
 * first: it shows the normal or piercing model according to Player.isPiercing and picks the
 * spinner that Update turns. Until then Update does nothing. setBulletSpeed changes the spin rate,
 * and delLightRenderer hides the active model.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	public GameObject m_Bullet_Nomal;
	public GameObject m_Bullet_Piercing;
	public Transform m_Bullet_Nomal_zhuan;
	public Transform m_Bullet_Piercing_zhuan;
	private Transform m_Bullet_zhuan;
	
	public GameObject m_Bullet_Camera_Pos;
	public GameObject m_Bullet_wei;
	
	
	private Vector3 m_addVec = new Vector3(Vector3.zero.x,Vector3.zero.y + 50,Vector3.zero.z);
	
	
	void Update () {
		if(m_Bullet_zhuan != null){
			m_Bullet_zhuan.localEulerAngles += m_addVec;
		}
	}
	
	public void CameraRun(){
		if(Player.getInstance.isPiercing){
			m_Bullet_Nomal.SetActive(false);
			m_Bullet_Piercing.SetActive(true);
			m_Bullet_zhuan = m_Bullet_Piercing_zhuan;
		}
		else{
			m_Bullet_Piercing.SetActive(false);
			m_Bullet_Nomal.SetActive(true);
			m_Bullet_zhuan = m_Bullet_Nomal_zhuan;
		}
	}
	
	public void delLightRenderer(){
		if(Player.getInstance.isPiercing){
			m_Bullet_Piercing.GetComponent<MeshRenderer>().material.shader = Shader.Find("Mobile/Diffuse");
			m_Bullet_Piercing.GetComponent<MeshRenderer>().enabled = false;
		}
		else{
			m_Bullet_Nomal.GetComponent<MeshRenderer>().material.shader = Shader.Find("Mobile/Diffuse");
			m_Bullet_Nomal.GetComponent<MeshRenderer>().enabled = false;
		}
	}
	
	
	public void setBulletSpeed(bool speed){
		if(speed){
			// Speeding up triples the rate, for example 50 to 150. Slowing cuts it by 5 percent,
			// for example 50 to 47.5, and only while it is above 2.
			m_addVec.y += m_addVec.y * 2f;
		}
		else{
			if(m_addVec.y > 2)
			{
				m_addVec.y -= m_addVec.y * 0.05f;
			}
		}
	}
}
