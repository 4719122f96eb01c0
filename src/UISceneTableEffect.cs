// UnityEngine
using UnityEngine;

/// <summary>
/// Once play is called, pulses the object's scale back and forth between (1, 1, 1) and (1.02, 1.4,
/// 1). Each frame it lerps toward one end and reverses when GameFunc reports the current scale
/// within 0.02 of that end.
/// </summary>
public class UISceneTableEffect : MonoBehaviour 
{
    private Transform   m_selfTransform;
    
    private Vector3     m_ScaleVec       = new Vector3(1.02f, 1.4f, 1f);
    private Vector3     m_ScaleStartVec  = new Vector3(1f, 1f, 1f);
    
    private bool        _isPlay;
    
    private bool        _isToStartScale;
    
    private bool        _isToScale       = true;
    
    private float       _ScaleNum;
    void Start () 
    {
        m_selfTransform = this.transform;
    }
    
    void Update () 
    {
        if ( _isPlay )
        {
            playScaleAnima();
        }
    }
    
    public void play()
    {
        _isPlay = true;
    }
    
    private void playScaleAnima()
    {
        Vector3 t_curScale = m_selfTransform.localScale;
        
        if ( _isToScale )
        {
            if ( GameFunc.getInstance.GameDistance(t_curScale,m_ScaleVec) < 0.02f )
            {
                _isToScale      = false;
                _isToStartScale = true;
                _ScaleNum       = 0f;
            }
            else
            {
                m_selfTransform.localScale = Vector3.Lerp(m_ScaleStartVec,m_ScaleVec,_ScaleNum);
            }
        }
        
        // After a switch to shrinking, this block runs in the same frame with _ScaleNum 0, which
        // snaps the scale to m_ScaleVec before shrinking begins.
        if ( _isToStartScale )
        {
            if ( GameFunc.getInstance.GameDistance(t_curScale,m_ScaleStartVec) < 0.02f )
            {
                _isToStartScale = false;
                _isToScale      = true;
                _ScaleNum       = 0f;
            }
            else
            {
                m_selfTransform.localScale = Vector3.Lerp(m_ScaleVec,m_ScaleStartVec,_ScaleNum);
            }
        }
        
        // Advances 0.01 per frame, so t passes 1 after 100 frames, where Vector3.Lerp clamps to
        // the end value.
        _ScaleNum += 0.01f;
    }
}
