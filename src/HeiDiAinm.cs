/*
 * Scales its object to 1.2 and back over one second, repeating in a ping-pong loop.
 */
using UnityEngine;

public class HeiDiAinm : MonoBehaviour {

    private float m_time = 1;

	void Start () {
        TweenScale.Begin(this.gameObject, m_time, new Vector3(1.2f, 1.2f, 1.2f))
        .style = UITweener.Style.PingPong;

	}
	
}
