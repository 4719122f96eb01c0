/*
 * Exit confirmation dialog. show hides the dialog, runs the optional end callback, and calls
 * exitUI on the current Android activity through UnityPlayer. calBtn hides the dialog and runs the
 * callback. exitBtn quits the application.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {

	public delegate void endFunction();
	public  endFunction m_endCallBack ;

    public void show() {
        bool isOpen = false;
        this.gameObject.SetActive(false);
        if (!isOpen) {
            AndroidJavaClass jcls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jcls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // The callback runs before exitUI is called on the activity.
            if (m_endCallBack!=null) {
                m_endCallBack ();
            }
            currentActivity.Call("exitUI");
            Debug.Log("exit--------------------");
        }
    }

    public void calBtn() {
        this.gameObject.SetActive(false);
        if (m_endCallBack!=null) {
            m_endCallBack();
        }
    }

    //退出游戏
    public void exitBtn() {
        Application.Quit();
    }
}
