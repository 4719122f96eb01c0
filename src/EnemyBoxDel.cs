/*
 * Disables every box in selfBoxs and the optional capsule. EnemyHealth calls it when the enemy
 * dies.
 */
using UnityEngine;

public class EnemyBoxDel : MonoBehaviour
{
	public BoxCollider[] selfBoxs;

	public CapsuleCollider selfCapsule;

	public void BoxDel()
	{
		foreach (BoxCollider boxCollider in selfBoxs)
		{
			boxCollider.enabled = false;
		}
		if (selfCapsule != null)
		{
			selfCapsule.enabled = false;
		}
	}
}
