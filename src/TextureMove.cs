using UnityEngine;
/// <summary>
/// Texture move.
/// </summary>
public class TextureMove : MonoBehaviour
{
    // this script object transform.
    private Transform m_selfTransform;
    
    // add position vector.
    public Vector3 m_AddVec;
    
    //  start position vector.
    public Vector3 m_StartVec;
    
    //  end position vector.
    public Vector3 m_EndVec;
    
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start ()
    {
        m_selfTransform = this.transform;
    }
    
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update ()
    {
        // Scrolls every frame without deltaTime; wrap is tested on x only, so m_AddVec.x must be
        // positive to ever reach m_EndVec.x.
        m_selfTransform.localPosition += m_AddVec;
        if ( m_selfTransform.localPosition.x > m_EndVec.x )
        {
            m_selfTransform.localPosition = m_StartVec;
        }
    }
}
