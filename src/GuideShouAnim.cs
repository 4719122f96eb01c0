/*
 * Tweens this object's local position from where it stands when called toward an offset, using
 * TweenPosition. Each call takes the current position as its start, so a call made mid-tween
 * starts from the moved point.
 */
using UnityEngine;

public class GuideShouAnim : MonoBehaviour {
	
	private float m_time = 0.5f;
	private Vector3 m_offset = new Vector3(0,60,0);
	
	private Vector3 m_offsetRL = new Vector3(60,0,0);
	
	private Vector3 m_offsetRLMove = new Vector3(400,0,0);
	private float m_RLMoveTime = 2f;
	
	private Vector3 m_offsetUDMove = new Vector3(0,300,0);
	private float m_UDMoveTime = 2f;
	
	
	private TweenPosition m_twp;
	private Vector3 m_oldVe;
	
	/// <summary>
	/// Bounces 60 units down and back, taking 0.5 seconds each way.
	/// </summary>
	public void runAnim(){
		m_oldVe.Set(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		m_twp = TweenPosition.Begin(gameObject,m_time,m_oldVe - m_offset);
		m_twp.style = UITweener.Style.PingPong;
	}
	
	/// <summary>
	/// Same as runAnim, but moves 60 units to the left.
	/// </summary>
	public void runRLAnim(){
		m_oldVe.Set(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		m_twp = TweenPosition.Begin(gameObject,m_time,m_oldVe - m_offsetRL);
		m_twp.style = UITweener.Style.PingPong;
	}
	
	/// <summary>
	/// Sweeps 400 units to the right and back, taking 2 seconds each way. runLMove does the same
	/// sweep to the left.
	/// </summary>
	public void runRLMove(){
		m_oldVe.Set(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		m_twp = TweenPosition.Begin(gameObject,m_RLMoveTime,m_oldVe + m_offsetRLMove);
		m_twp.style = UITweener.Style.PingPong;
	}
	public void runLMove(){
		m_oldVe.Set(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		m_twp = TweenPosition.Begin(gameObject,m_RLMoveTime,m_oldVe - m_offsetRLMove);
		m_twp.style = UITweener.Style.PingPong;
	}
	/// <summary>
	/// Loop style jumps back to the start each cycle, so this repeats a 300-unit downward slide
	/// every 2 seconds.
	/// </summary>
	public void runUDMove(){
		m_oldVe.Set(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		m_twp = TweenPosition.Begin(gameObject,m_UDMoveTime,m_oldVe - m_offsetUDMove);
		m_twp.style = UITweener.Style.Loop;
	}
	
	//指示尸体范围
	public void runCount(){
		
		// Uses the same 60-unit, 0.5-second bounce as runAnim.
		m_oldVe.Set(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		m_twp = TweenPosition.Begin(gameObject,m_time,m_oldVe - m_offset);
		m_twp.style = UITweener.Style.PingPong;
		
	}
}
