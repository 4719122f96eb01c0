using UnityEngine;

public class Wind : MonoBehaviour
{
    public Vector3 m_Speed;

    void Update()
    {
        // Adds m_Speed to the Rigidbody's velocity each frame as a constant acceleration.
        GetComponent<Rigidbody>().velocity += m_Speed * Time.deltaTime;
    }
}
