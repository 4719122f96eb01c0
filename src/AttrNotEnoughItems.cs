using UnityEngine;

//提示装备不足对象
public class AttrNotEnoughItems : MonoBehaviour {

    /// <summary>
    /// The rows of one prompt layout; they are filled in order for each missing item.
    /// </summary>
    public AttrNotEnoughItem[] m_items;

	// Use this for initialization
	void Start () {
 
	}
 
}
