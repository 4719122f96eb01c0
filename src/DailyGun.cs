/*
 * Shows a rotating 3D preview of a gun. showGun instantiates the given prefab under
 * m_GunPosTransform and starts the loop. Each Update then either applies the player's horizontal
 * drag or coasting spin to the model's yaw, or turns it by a steady 0.5 degrees per frame. disGun
 * destroys the model and clears the shown flag, and the next Update deactivates this object.
 */
using UnityEngine;

public class DailyGun : MonoBehaviour {

    public Transform m_GunPosTransform;
    private GameObject m_GunObj;
    private Transform m_GunTransform;
    private Vector3 m_GunAddVec = new Vector3(0, 0.5f, 0);
    private Vector3 m_GunStartVec;
    public LayerMask m_maskTouchLayer;
    private bool _isShow = false;

	void Update () {
        if (_isShow) {
            // TouchUpdate changes the y angle itself and returns true while a drag or coast is
            // under way. The idle turn is added only when it returns false.
            if (!TouchUpdate()) {
                m_GunStartVec += m_GunAddVec;
            }
            m_GunTransform.localEulerAngles = m_GunStartVec;
        } else {
            if (this.gameObject.activeSelf) {
                this.gameObject.SetActive(false);
            }
        }
	}

    public void showGun(GameObject gunObj) {
        // Calling showGun again while a gun is shown does nothing; disGun must run first.
        if (!_isShow) {
            this.gameObject.SetActive(true);
            m_GunObj = GameObject.Instantiate(gunObj, m_GunPosTransform.position, m_GunPosTransform.rotation) as GameObject;
            m_GunTransform = m_GunObj.transform;
            m_GunTransform.parent = m_GunPosTransform;
            m_GunStartVec = m_GunTransform.localEulerAngles;
            _isShow = true;
        }
    }

    /// <summary>
    /// Index of the touch that drives the rotation, or -1 when no touch is tracked.
    /// </summary>
    private int _GetMoveTouchNum = -1;
    private float _speed = 0;

    private bool TouchUpdate()
    {
        if(Input.GetMouseButton(0))
        {
            if(_GetMoveTouchNum == -1)
            {
                // A newly begun touch is tracked only if its ray from the UI camera hits nothing
                // in m_maskTouchLayer within 100 units, so touches on those layers do not rotate
                // the gun.
                for(int i = 0; i < Input.touchCount; i++)
                {
                    if(Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.GetTouch(i).position);
                        RaycastHit[] rayHitGameObjects = Physics.RaycastAll(ray,100,m_maskTouchLayer);
                        if(rayHitGameObjects.Length == 0)
                        {
                            _GetMoveTouchNum = i;
                            break;
                        }
                    }
                }
            }
            else
            {
                if(Input.touchCount == 0 || Input.GetTouch(_GetMoveTouchNum).phase == TouchPhase.Ended)
                {
                    _GetMoveTouchNum = -1;
                }
                else
                {
                    Touch t;
                    if(Input.touchCount > 1)
                    {
                        t = Input.GetTouch(_GetMoveTouchNum);
                    }
                    else
                    {
                        t = Input.GetTouch(0);
                    }
                    // Example: a 20 pixel drag to the right in one frame gives a speed of 2, so
                    // the yaw drops by 2 degrees.
                    _speed = t.deltaPosition.x * 0.1f;
                }
            }
            m_GunStartVec.y -= _speed;
            return true;
        }
        else if(Mathf.Abs(_speed) > 0.6f)
        {
            // After release the speed decays by 3 percent a frame until its size is 0.6 or less.
            // Starting from 2, that takes 40 frames.
            _speed -= _speed * 0.03f;
            m_GunStartVec.y -= _speed;
            return true;
        }
        else
        {
            return false;
        }
    }

    public void disGun() {
        Destroy(m_GunObj);
        _isShow = false;
    }
}
