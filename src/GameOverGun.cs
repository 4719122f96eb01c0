/*
 * Shows this object only when the player data's game-over type equals 1.
 */
using UnityEngine;

public class GameOverGun : MonoBehaviour
{

	void Start()
	{
	}

	public void ShowGameOverGun(){
		if(JFPlayerData.Instance.m_gameOverType==1){
			gameObject.SetActive(true);
		}
	}
}
