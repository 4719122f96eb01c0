/*
 * A component that destroys its own GameObject once Unity calls Start.
 */
using UnityEngine;

public class CommentItem : MonoBehaviour
{
    void Start()
    {
        Destroy(this.gameObject);
    }
    public void comment_Item()
    {
    }
    void OnApplicationFocus(bool bFocus)
    {
    }
}
