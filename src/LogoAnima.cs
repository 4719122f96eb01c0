/*
 * Plays the splash logos one after another, then calls GameStart.LogoAnimEnd and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class LogoAnima : MonoBehaviour {
    public bool needChannelSplash;

    public  GameObject[] objs;
    public GameStart gameStart;
    private int curIdx = 0;
    public float fadeTime = 3.0f;
    IEnumerator runAnimationEnd()
    {
        for (int i = curIdx; i < objs.Length; i++)
        {
            objs[curIdx].SetActive(true);
            yield return new WaitForSeconds(.1f);

            // Each logo fades this object's alpha to 0 over 1.5 seconds, waits fadeTime, then
            // fades back; with the default 3 seconds one logo takes 4.6 seconds.
            TweenAlpha.Begin(this.gameObject, 1.5f, 0.0f);
            yield return new WaitForSeconds(fadeTime);
            TweenAlpha.Begin(this.gameObject, 1.5f, 1.0f);

            yield return new WaitForSeconds(1.5f);
            objs[curIdx].SetActive(false);
            curIdx++;

        }

        gameStart.LogoAnimEnd();

        Destroy(this.gameObject);

    }

    public void runAnimation()
    {
        foreach (GameObject item in objs)
        {

            item.SetActive(false);
        }
        // Without needChannelSplash the first object is skipped and the sequence starts at index
        // 1.
        curIdx = needChannelSplash ? 0 : 1;
        StartCoroutine(runAnimationEnd());
    }

}
