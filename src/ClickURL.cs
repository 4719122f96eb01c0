/*
 * Opens the link found in a label's text when the text contains an [url=...] tag.
 */
using UnityEngine;

public class ClickURL : MonoBehaviour {
    public UILabel label;
    public void URL_Item()
    {
        string labelText = label.text;
        int q1 = labelText.IndexOf("[url=");
        if (q1 != -1)//有连接标签
        {
            int q2 = labelText.IndexOf("]", q1);
            if (q2 != -1)//有连接标签
            {
                // Takes the text between the 5-character "[url=" prefix and the next "]". For
                // "[url=abc]", q1=0 and q2=8, which gives Substring(5, 3) = "abc".
                string linkStr = labelText.Substring(q1 + 5, q2 - q1 - 5);
                if (!string.IsNullOrEmpty(linkStr))//不为空
                {
                    Application.OpenURL(linkStr);//open
                }
            }
        }
    }
}
