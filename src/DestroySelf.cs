/*
 * Removes its own game object DestroyTime seconds after it starts.
 */
using UnityEngine;
public class DestroySelf : MonoBehaviour
{
    public float DestroyTime;

    void Start()
    {
        Destroy(gameObject,DestroyTime);
    }
}
