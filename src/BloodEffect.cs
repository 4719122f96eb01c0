using UnityEngine;

/// <summary>
/// Emits for _nMaxIndex unpaused frames, then stops the emitter for good.
/// </summary>
public class BloodEffect : MonoBehaviour {
	public int _nMaxIndex = 0;
	private bool _isMax = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(_isMax && GameControl.getInstance.GameStatus != GameControl.enGameStatus.pause){
			if(_nMaxIndex > 0){
				--_nMaxIndex;
			}
			else{
				_isMax = false;
				GetComponent<ParticleEmitter>().emit = false;
			}
		}
	}
}
