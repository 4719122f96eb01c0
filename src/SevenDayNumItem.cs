/*
 * Switches between normal and red textures: showClick shows the red one, while toLeft and toRight
 * both restore the normal one.
 */
using UnityEngine;

public class SevenDayNumItem : MonoBehaviour {

	public GameObject m_norTex;
	
	public GameObject m_redTex;
	
	// Use this for initialization
	void Start() {
		
	}
	
	public void showClick() {
		m_norTex.SetActive(false);
		m_redTex.SetActive(true);
	}
	
	public void toLeft() {
		m_norTex.SetActive(true);
		m_redTex.SetActive(false);
	}
	
	public void toRight() {
		m_norTex.SetActive(true);
		m_redTex.SetActive(false);
	}
}
