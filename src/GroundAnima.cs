/*
 * Flashes every child mesh on and off on a frame-counted cycle. Start hides the meshes, including
 * those on inactive children. Update then counts frames and, when the count equals each inspector
 * threshold in turn, it shows the meshes, hides them, shows them again, and finally hides them and
 * resets the count to 0. The attached AudioSource plays at a random volume between 0.5 and 0.7 on
 * the first showing only.
 */
using UnityEngine;

public class GroundAnima : MonoBehaviour 
{
    public int m_WaitTime_1;
    public int m_VisitTime_1;
    public int m_WaitTime_2;
    public int m_VisitTime_2;
    
    private int m_RoundNum;
    
    private MeshRenderer[] m_selfMeshArray;
    
    private AudioSource m_LeiAudio;
    
    void Start () 
    {
        m_selfMeshArray = this.GetComponentsInChildren<MeshRenderer>(true);
        
        foreach ( MeshRenderer t_mesh in m_selfMeshArray )
        {
            t_mesh.enabled = false;
        }
        
        m_LeiAudio = this.GetComponent<AudioSource>();
    }
    
    void Update () 
    {
        m_RoundNum ++;
        // Thresholds are compared by equality, so they must be distinct and rising; e.g. 30, 40,
        // 60, 70 gives visible frames 30–39 and 60–69 in a 70-frame loop.
        if ( m_RoundNum == m_WaitTime_1 )
        {
            foreach( MeshRenderer t_mesh in m_selfMeshArray )
            {
                t_mesh.enabled = true;
            }
            
            m_LeiAudio.volume = Random.Range(0.5f, 0.7f);
            m_LeiAudio.Play();
        }
        else if ( m_RoundNum == m_VisitTime_1 )
        {
            foreach( MeshRenderer t_mesh in m_selfMeshArray )
            {
                t_mesh.enabled = false;
            }
        }
        else if ( m_RoundNum == m_WaitTime_2 )
        {
            foreach( MeshRenderer t_mesh in m_selfMeshArray )
            {
                t_mesh.enabled = true;
            }
        }
        else if ( m_RoundNum == m_VisitTime_2 )
        {
            foreach( MeshRenderer t_mesh in m_selfMeshArray )
            {
                t_mesh.enabled = false;
            }
            m_RoundNum = 0;
        }
    }
}
