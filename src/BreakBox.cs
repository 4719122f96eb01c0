using UnityEngine;

/// <summary>
/// Broken pieces of a shot box: every piece takes the box's material, then the pieces are removed
/// after m_destoryTime.
/// </summary>
public class BreakBox : MonoBehaviour {
	public float m_destoryTime = 5f;

	void Start(){
		Destroy(gameObject, m_destoryTime);
	}

	public void setMaterials(Material mat){
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true)){
			r.material = mat;
		}
	}
}
