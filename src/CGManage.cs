/*
 * Plays the opening cut-scene as a chain of callbacks. Each picture's CGFImageAinm starts the next
 * picture when its own fade begins and swaps the caption partway through the fade. The pictures
 * run in the order begin, 0, 2, 4, 6. Picture 6 slides into place, then the end picture fades in
 * and out, and finally control passes to GameStart. The caption sound loops while text is typed.
 * The typewriter callback turns looping off so the sound stops after its current play.
 */
using UnityEngine;

public class CGManage : MonoBehaviour {

    public GameObject[] m_images;

    public GameObject m_begin;

    public GameObject m_end;

    public GameObject m_toOld;

    public GameObject m_ziBg;
    
    public GameObject m_kuang;

    public GameObject m_heidi;

    public UILabel m_zi;

    public AudioSource m_audio;

    public GameStart m_start;

    public void stratCGAnima() {
        this.runCGBegin();

        // The typewriter callback is set right after the chain starts. It stops the audio loop
        // once a caption finishes typing.
        m_zi.gameObject.GetComponent<TypewriterEffect>().m_callBack
            = WrodsCallBack;
    }

    public void runCGBegin() {
        // The begin picture starts fading at once over 3 seconds. Its image callback fires almost
        // immediately and starts picture 0.
        m_begin.GetComponent<CGFImageAinm>().RunAim(0, 0, 3, new Vector3(0, 0, 0), null, runCGImage1);    
    }

    public void runCGImage1() {

        m_zi.text = "1937年敌人发动了全面侵略战争。";

        // Picture 0 drifts up 100 over 16 seconds and fades after 10 seconds over 6. Picture 2
        // starts at 10 seconds and the caption changes at 11.8 seconds.
        m_images[0].GetComponent<CGFImageAinm>().RunAim(16, 
            10, 
            6, 
            new Vector3(0, 100, 0), 
            this.changeWords1, 
            runCGImage3);

        m_audio.loop = true;
        m_audio.Play();
    }

    public void changeWords1() {

        m_zi.gameObject.GetComponent<TypewriterEffect>()
            .ResetToBeginning();

        m_zi.text = "祖国大地一片焦土，，，，";
        m_audio.loop = true;
        m_audio.Play();
    }

    public void runCGImage3() {

        m_images[2].SetActive(true);

        m_images[2].GetComponent<CGFImageAinm>().RunAim(16,
            10,
            6,
            new Vector3(100, 50, 0),
            this.changeWords2,
            runCGImage5);
    }

    public void changeWords2() {

        m_zi.gameObject.GetComponent<TypewriterEffect>()
            .ResetToBeginning();

        m_zi.text = "同胞至此生活在水深火热之中。";
        m_audio.loop = true;
        m_audio.Play();
    }

    public void runCGImage5() {

        m_images[4].SetActive(true);

        m_images[4].GetComponent<CGFImageAinm>().RunAim(16,
            10,
            6,
            new Vector3(0, 100, 0),
            this.changeWords3,
            runCGImage7);
    }

    public void changeWords3() {

        m_zi.gameObject.GetComponent<TypewriterEffect>()
            .ResetToBeginning();

        m_zi.text = "面对敌人的侵略！ 我们的改变就从这里开始。。。。";
        m_audio.loop = true;
        m_audio.Play();

        // Fades m_toOld to 0.2 alpha over half a second.
        TweenAlpha.Begin(m_toOld, 0.5f, 0.2f);
    }

    public void runCGImage7() {

        m_images[6].SetActive(true);

        // The last picture is not faded by CGFImageAinm. It slides to the origin over 8 seconds
        // and then triggers the end picture.
        TweenPosition.Begin(m_images[6], 8, new Vector3(0, 0, 0))
            .AddOnFinished(runEndImage);

    }

    public void runEndImage() { 
    
        m_end.SetActive(true);
        TweenAlpha.Begin(m_end, 3, 1).AddOnFinished(endCall);
    }

    public void endCall() { 
    
        // Picture 6 has no CGFImageAinm here to destroy it, so it is destroyed explicitly.
        Destroy(m_images[6]);

        m_toOld.SetActive(false);
        m_ziBg.SetActive(false);
        m_kuang.SetActive(false);
        m_heidi.SetActive(false);

        m_zi.gameObject.SetActive(false);

        TweenAlpha.Begin(m_end, 1, 0).AddOnFinished(showGameStart);
    }

    public void WrodsCallBack() {
        m_audio.loop = false;
    }

    /// <summary>
    /// Reached after the end picture fades out. Deactivating this object ends the cut-scene.
    /// </summary>
    public void showGameStart() {

        m_start.ChangeSc();
        this.gameObject.SetActive(false);
    }
}
