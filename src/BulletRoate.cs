/*
 * Spins the object 2 degrees about its local z axis each frame in play status, per frame rather
 * than per second.
 */
using UnityEngine;

public class BulletRoate : MonoBehaviour
{
    private Transform selfTransform;

    void Start()
    {
        selfTransform = transform;
    }
    void Update()
    {
        if (GameControl.getInstance.GameStatus == GameControl.enGameStatus.play)
            selfTransform.Rotate(0, 0, 2);
    }
}
