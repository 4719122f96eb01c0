/*
 * Shows one finished task: picks the texture by index and sets its description text.
 */
using UnityEngine;

public class FinishJobItem : MonoBehaviour {

	public Texture[] taskName;
	public UITexture m_tex;
	public UILabel m_des;

	private void Start() {
	}

	public void showInfo(int id,string info ) {
		m_tex.mainTexture = taskName[id];
		m_des.text = info;
	}
}
