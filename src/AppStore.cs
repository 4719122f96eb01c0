/*
 * Scene component that finds its single instance lazily on first access; Start disables it, so
 * Unity stops calling its Update.
 */
using UnityEngine;

public class AppStore : MonoBehaviour {

    private static AppStore _instance;

	public static AppStore getInstance
	{
        get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof (AppStore)) as AppStore;
			}
			return _instance;	
		}
	}

    void Start()
    {
        this.enabled = false;
    }
  
    public void Buy(string code, int strPayID, string strServiceID)
    { }
 
   
}
