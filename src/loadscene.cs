/*
 * Loads StartScene in the background from Start but holds activation for one second of scaled
 * time, then lets the scene switch in once loading finishes.
 */
using UnityEngine;
using System.Collections;

public class loadscene : MonoBehaviour {

    private AsyncOperation async;
	// Use this for initialization
	void Start () 
    {
        Debug.Log("start----------");
       StartCoroutine(loadScene());
	}
	
	IEnumerator loadScene() 
    {
         async = Application.LoadLevelAsync("StartScene");
          async.allowSceneActivation=false;


         yield return new WaitForSeconds(1f);
         async.allowSceneActivation=true;
	}
}
