using UnityEngine;

/// <summary>
/// Placement point of an oil barrel in a BombPoints layout.
/// </summary>
public class OilBombPoint : MonoBehaviour {
	//爆炸是否伤及人质
	public bool IsBombPerson;
	//是否放在火车上
	public bool m_isOnTheTrain;
}
