/*
 * Static scene name that Loading reads when it starts the asynchronous load.
 */
using UnityEngine;

public class g_LoadName : MonoBehaviour 
{
    public static string _LoadName;
   
}
