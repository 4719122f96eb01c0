/*
 * Shows a short message. The background fades in over 0.2 seconds and starts fading out 1.5
 * seconds after the call, taking 1 second, and then the object is deactivated, about 2.5 seconds
 * in all.
 */
using UnityEngine;
using System.Collections;

public class DialogManage : MonoBehaviour {

    public GameObject m_DialogBg;
    public UILabel m_DialogLabel;

    public void ShowDialog(string str) {
        this.gameObject.SetActive (true);
        m_DialogLabel.text = str;

        TweenAlpha.Begin (m_DialogBg, 0.2f, 1.0f);
        StartCoroutine (RemoveCallBack());
    }

    IEnumerator RemoveCallBack() {
        yield return new WaitForSeconds (1.5f);
        TweenAlpha.Begin (m_DialogBg, 1.0f, 0.0f);
        yield return new WaitForSeconds (1.0f);
        this.gameObject.SetActive (false);
    }
}
