// UnityEngine
using UnityEngine;

/// <summary>
/// Camera reset: reset SWITCH_UI_Scene's camera.
/// </summary>
public class UICameraReSet : MonoBehaviour
{
    //  the script's object Camera.
    public Camera m_selfCamera;
    
    // switching SWITCH_UI_Scene's camera type.
    public int cameraId;

    /// <summary>
    /// Optional; it is scaled only when assigned, and only for cameraId 0.
    /// </summary>
    public Transform Ground_2;
    
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start ()
    {
        // Screen's width/height.
        float     screenTmpNum  = (float)Screen.width / (float)Screen.height;

        // These ranges bracket 4:3 (1.333, e.g. 1024×768) and 3:2 (1.5, e.g. 960×640); any other
        // aspect, including NaN from a zero height, leaves the camera as set in the scene.
        if ( screenTmpNum < 1.37 && screenTmpNum > 1.30 )
        {
            // cameraId picks one of three presets per aspect; ids other than 0, 1 and 2 change
            // nothing.
            if ( cameraId == 0 )
            {
                if ( Ground_2 != null )
                {
                    Ground_2.localScale = new Vector3(13.5f, 10.1f, 1f);
                }
                //  reset the SWITCH_UI_Scene's FOV.
                m_selfCamera.fieldOfView = 53f; 
            }
            else if ( cameraId == 1 )
            {
                m_selfCamera.fieldOfView = 18f;
                // Rect is a struct, so it is copied, edited and assigned back for the change to
                // take effect.
                Rect t_cameraRect = m_selfCamera.rect;
                t_cameraRect.y = 0.435f;
                m_selfCamera.rect = t_cameraRect;
            }
            else if ( cameraId == 2 )
            {
                m_selfCamera.fieldOfView = 55f;
                Rect t_cameraRect = m_selfCamera.rect;
                t_cameraRect.y = 0.28f;
                m_selfCamera.rect = t_cameraRect;
            }
        }
        else if ( screenTmpNum > 1.45 && screenTmpNum < 1.55 )
        {
            if ( cameraId == 0 )
            {
                if ( Ground_2 != null )
                {
                    Ground_2.localScale = new Vector3(14.3f, 10f, 1f);
                }
                //  reset the SWITCH_UI_Scene's FOV.
                m_selfCamera.fieldOfView = 50f; 
            }
            else if ( cameraId == 1 )
            {
                m_selfCamera.fieldOfView = 17f;
                Rect t_cameraRect = m_selfCamera.rect;
                t_cameraRect.y = 0.43f;
                m_selfCamera.rect = t_cameraRect;
            }
            else if ( cameraId == 2 )
            {
                // Only the field of view changes here; the viewport rect keeps its scene value.
                m_selfCamera.fieldOfView = 47f;
            }
        }
    }
}
