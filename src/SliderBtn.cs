/*
 * Turns presses and drags on a quarter-circle sprite into an aim value from 0 to 1. A touch is
 * projected onto the sprite's plane and stored in local coordinates in m_LocalToValueVec.
 * LocalToValue turns the angle from local +y toward -x into fill, handle placement and a rounded
 * value for UIInputControl. Touch input is ignored unless the Gun allows sliding, or while the
 * controller scheme is active.
 */
using UnityEngine;

public class SliderBtn : MonoBehaviour {

    Camera mCam;
    Transform trans;
    UISprite mSprite;

    public Transform m_SelectSprite;
    Vector3 mSelectSpriteVec = Vector3.zero;
    Vector3 mSelectSpriteRot = Vector3.zero;
    float mR;

    public bool bGuideUSE;//正常情况下，sliderButton要处理辅助，如果是新手教学，则不能前置的加cos
    Vector3 m_LocalToValueVec = Vector3.one;

    public Vector3 LocalToValueVec
    {
        get { return m_LocalToValueVec; }
        set { m_LocalToValueVec = value; }
    }

    public UILabel m_SelectLabel;

    void Start()
    {
        UIEventListener uiel = UIEventListener.Get(gameObject);
        uiel.onPress += OnPressBackground;
        uiel.onDrag += OnDragBackground;

        trans = this.transform;
        mSprite = GetComponent<UISprite>();

        // The handle orbits the pivot at 45% of the sprite width.
        mR = mSprite.localSize.x * 0.45f; 

        // Outside guide use, the start point becomes (0,1), which gives value 0. In guide use it
        // stays (1,1), outside the handled quadrant, so start changes nothing.
        if (!bGuideUSE)
        {
            m_LocalToValueVec.x = 0f;//按着按钮有cos计算
        }
        LocalToValue(m_LocalToValueVec, false);
    }

    protected void ScreenToValue(Vector2 screenPos)
    {
        // The plane passes through the sprite and faces along its rotation. A ray parallel to it
        // has no hit, and that touch is dropped.
        Plane plane = new Plane(trans.rotation * Vector3.back, trans.position);
        float dist;
        Ray ray = mCam.ScreenPointToRay(screenPos);

        if (!plane.Raycast(ray, out dist)) return;

        m_LocalToValueVec = trans.InverseTransformPoint(ray.GetPoint(dist)); 
        LocalToValue(m_LocalToValueVec );

    }

    protected void LocalToValue(Vector2 localPos,bool bUpdateUI=true)
    {
        // Only the upper-left quadrant (x ≤ 0, y ≥ 0) is handled; points elsewhere leave the
        // slider as it was.
        if (localPos.x <= 0 && localPos.y >= 0)
        {
            // For example, the point (-1, 1) gives π/4, half of the quadrant.
            float angle = Mathf.Atan2(Mathf.Abs(localPos.x), Mathf.Abs(localPos.y));
            // 1.570796 is π/2, so fill runs from 0 to a quarter; (-1, 1) fills 0.125.
            if (mSprite != null) mSprite.fillAmount = Mathf.Lerp(0f, 0.25f, angle / 1.570796f);

            if (m_SelectSprite != null)
            {
                mSelectSpriteVec.x = -Mathf.Sin(angle) * mR;
                mSelectSpriteVec.y = Mathf.Cos(angle) * mR;
                mSelectSpriteRot.z = angle / Mathf.PI * 180f;

                m_SelectSprite.transform.localPosition = mSelectSpriteVec;
                m_SelectSprite.transform.localRotation = Quaternion.Euler(mSelectSpriteRot);
            }
            // The value is rounded to two decimals by formatting and parsing, so (-1, 1) gives
            // 0.50.
            float angle2 = float.Parse((angle / 1.570796f).ToString("F2"));

            // Values below 0.03 snap to 0 and close aiming, values above 0.97 snap to 1, and
            // everything in between opens aiming.
            if (angle2 < 0.03f)
            {
                UIInputControl.getInstance.closeAim_Item();
                angle2 = 0f;
            }
            else
            {
                if (angle2 > 0.97f)
                    angle2 = 1f;
                UIInputControl.getInstance.openAim_Item();
            }

            if(bUpdateUI)
            {
                UIInputControl.getInstance.aimSlider(angle2);
            }
            
        }
    }

    protected void OnPressBackground(GameObject go, bool isPressed)
    {
        if (Gun.getInstance.getCanSlider())
        {
            if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
            {
                return;
            }
            mCam = UICamera.currentCamera;
            ScreenToValue(UICamera.lastTouchPosition);
        }

    }

    protected void OnDragBackground(GameObject go, Vector2 delta)
    {
        if (Gun.getInstance.getCanSlider())
        {
            if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
            {
                return;
            }
            mCam = UICamera.currentCamera;
            ScreenToValue(UICamera.lastTouchPosition);
        }
    }

    public void closeAim_Item()
    {
        // (0, 1) lies on the +y axis, which is angle 0, so the value becomes 0 and aiming closes.
        LocalToValue(new Vector2(0, 1),true);
    }
    public void openAim_Item()
    {
        // If neither coordinate is 1, the stored point is clamped into the quadrant, so (0.5, -2)
        // becomes (0, 0). Otherwise, as after a reset, (-1, 16) is used: atan(1/16)/(π/2) rounds
        // to 0.04, just above the close threshold, so aiming opens at its smallest value.
        if (m_LocalToValueVec.x != 1 && m_LocalToValueVec.y != 1)
        {
           
                if(m_LocalToValueVec.x>0)
                {
                    m_LocalToValueVec.x = 0;
                }
                if(m_LocalToValueVec.y<0)
                {
                    m_LocalToValueVec.y = 0;
                }
            
           
            LocalToValue(m_LocalToValueVec,true);
        }
        else
        {
            //上一个状态的值就是1 1，则现在变换成-1，
            LocalToValue(new Vector2(-1, 16),true);
        }
    }
    public  void resetLocalToValue()
    {
        // Restoring (1,1) makes the next openAim_Item take its else branch; the point (0,1) then
        // closes aiming.
        m_LocalToValueVec = Vector3.one;
        LocalToValue(new Vector2(0, 1),true);
    }
    public void setAimLabel(string str)
    {
        if (m_SelectLabel != null)
        {
            m_SelectLabel.text = str;
        }
    }
}
