/*
 * Holds a money value as a string and does nothing else.
 */
using UnityEngine;

public class MoneyNumber : MonoBehaviour {
	

	public string m_money;
	
}
