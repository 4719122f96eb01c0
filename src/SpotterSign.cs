using UnityEngine;

/// <summary>
/// Spotter marker over an enemy; its sprites take the colour of the enemy's sign level, the same
/// colours as the aim name (0 red, 1 orange, 2 green, else white).
/// </summary>
public class SpotterSign : MonoBehaviour {

	public void setSignColor(int level){
		Color tmpColor;
		switch (level){
		case 0:
			tmpColor = new Color(1f, 0f, 0f);
			break;
		case 1:
			tmpColor = new Color(1f, 130f / 255f, 17f / 255f);
			break;
		case 2:
			tmpColor = new Color(135f / 255f, 1f, 0f);
			break;
		default:
			tmpColor = Color.white;
			break;
		}
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true)){
			widget.color = tmpColor;
		}
	}
}
