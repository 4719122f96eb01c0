/*
 * Animates a text label by frame count. It waits about 20 frames, then for frames 21-99 makes the
 * label visible and drifts it up-right, then for frames 100-219 drifts it down-right while fading,
 * and finally removes this component. Each step is per frame, so the speed follows the frame rate.
 */
using UnityEngine;

public class KillAnimation : MonoBehaviour
{
    private Transform m_selfTransform;

    private int m_nFont;

    private bool _isRunAction;

    private Vector3 m_addVec_1 = new Vector3(0.075f, 0.055f, 0f);

    private Vector3 m_addVec_2 = new Vector3(0.07f, -0.045f, 0f);

    private void Start()
    {
        m_selfTransform = transform;
    }

    private void Update()
    {
        if (_isRunAction)
        {
            if (m_nFont <= 20)
            {
            }
            else if (m_nFont < 100 && m_nFont > 20)
            {
                UnityEngine.Color color = GetComponent<TextMesh>().color;
                // A color passed in fully transparent becomes opaque here, so it stays hidden only
                // during the waiting frames.
                if (color.a == 0f)
                {
                    color.a = 1f;
                    base.GetComponent<TextMesh>().color = color;
                }
                m_selfTransform.position += m_addVec_1;
                float num = GetComponent<TextMesh>().offsetZ;
                num += 0.05f;
                base.GetComponent<TextMesh>().offsetZ = num;
            }
            else if (m_nFont < 220)
            {
                m_selfTransform.position += m_addVec_2;
                UnityEngine.Color color2 = GetComponent<TextMesh>().color;
                // Alpha falls by 0.01 per frame, so an opaque label reaches zero after 100 of the
                // 120 fading frames.
                color2.a -= 0.01f;
                base.GetComponent<TextMesh>().color = color2;
                float num2 = GetComponent<TextMesh>().offsetZ;
                num2 += 0.08f;
                base.GetComponent<TextMesh>().offsetZ = num2;
            }
            else
            {
                _isRunAction = false;
                // Destroys only this component; the GameObject and its TextMesh remain.
                UnityEngine.Object.Destroy(this);
            }
            m_nFont++;
        }
    }

    /// <summary>
    /// Sets the text and color and starts the sequence; m_nFont is not reset, so a second call
    /// continues from the current frame count.
    /// </summary>
    public void runAction(string textStr, Color color)
    {
        GetComponent<TextMesh>().text = textStr;
        GetComponent<TextMesh>().color = color;
        _isRunAction = true;
    }
}
