/*
 * Drives a loading screen. Start picks a background, a title and a tip text from saved
 * preferences. Update waits, then starts the async load of the scene named in
 * g_LoadName._LoadName, and each frame stretches a progress bar and cycles trailing dots. The bar
 * moves on a faked curve until the real progress reaches 95 percent, then follows it.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour 
{
	float time;
	float fps = 10;
	
	int m_dot_num = 6;
	public UILabel m_dot;
	int m_nowDot = 0;
	
	
	AsyncOperation async = null;
	
	GameDataManage gameData;
	private int progress = 0;
	public Transform m_loading;
	
	public UILabel m_firstLoadWrite;
	
	public UITexture m_BackGround;
	
	public Texture[] m_BackTextures;
	
	public UITexture m_Tittle;
	
	public Texture[] m_TitleTextures;
	
	public string[] m_LoadingLabel;
	
	private int m_startLoad;
	
	Vector3 m_vector = new Vector3(0, 1, 1);
	
	private float m_percent;

	void Start()
	{
		m_startLoad = 0;

        // The stored value is one-based; subtracting one and clamping to 0..4 gives an array
        // index. For example 3 maps to 2, and a missing key (0) gives -1, which is clamped to 0.
        int unit = PlayerPrefs.GetInt("_unit") - 1;

		if( unit < 0 )
		{
			unit = 0;
		}
		else if( unit > 4 )
		{
			unit = 4;
		}


		
		m_BackGround.mainTexture = m_BackTextures[unit];
		m_Tittle.mainTexture = m_TitleTextures[unit];
		
		m_loading.localScale = m_vector;

        int firstIndex = PlayerPrefs.GetInt("_isFirst");
        // The counter stops at 2, so the first two runs show tip 0 and later runs rotate through
        // the rest.
        if (firstIndex < 2)
        {
            firstIndex++;
            PlayerPrefs.SetInt("_isFirst", firstIndex);
            //显示第一次加载的文字
            m_firstLoadWrite.text = m_LoadingLabel[0];
            PlayerPrefs.SetInt("_LoadingAtt", 1);
        }
        else
        {
            int labelIndex = PlayerPrefs.GetInt("_LoadingAtt");

            // Past the end the index wraps to 1, so tip 0 is shown only on first runs; a stored 0
            // picks a random tip from 1 upward instead.
            if (labelIndex >= m_LoadingLabel.Length)
            {
                labelIndex = 1;
            }

            if (labelIndex == 0)
            {
                 m_firstLoadWrite.text = m_LoadingLabel[Random.Range(1, m_LoadingLabel.Length)];
            }
            else
            {
                m_firstLoadWrite.text = m_LoadingLabel[labelIndex];
            }

            labelIndex++;
           
            PlayerPrefs.SetInt("_LoadingAtt", labelIndex);
        }
       
	}
	
	IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(g_LoadName._LoadName);
        if (gameData == null)
        {
            yield return null;
        }
        else
        {
            yield return gameData.saveInfo();
        }
        yield return async;
    }


	private void Update () 
	{
		// Loading starts on the third Update call, after two frames have passed.
		if( m_startLoad < 2 )
		{
			m_startLoad++;
		}
		else if( m_startLoad == 2 )
		{
			m_startLoad = 3;
			gameData = GameDataManage.Instance;
			
			StartCoroutine(loadScene());
            ResourceLoad.UnLoadResource();
		}
		else if( m_startLoad == 3 )
		{
            progress = (int)(async.progress * 100);

            // Below 95 percent the bar creeps: it gains 0.008 per frame up to 0.8 (about 100
            // frames), then 0.0001 per frame toward 0.95. From 95 on it jumps to the real value.
            if (progress < 95)
            {
                if (m_percent < 0.8f)
                {
                    m_percent += 0.008f;
                }
                else if (m_percent < 0.95f)
                {
                    m_percent += 0.0001f;
                }
            }
            else
            {
                m_percent = (float)progress / 100;
            }
           
            m_vector.Set(m_percent, 1, 1);
            
            m_loading.localScale = m_vector;
			DrawAnimation();
		}

	}
	
	
	void DrawAnimation()
	{
		time += Time.deltaTime;
		
		// With fps at 10 the dot count steps every 0.1 s and cycles through 0 to 5 dots.
		if (time >= 1d /fps)
        {
            time = 0;
            m_nowDot++;
            if (m_nowDot >= m_dot_num)
            {
                m_nowDot = 0;
            }
            string writeList = string.Empty;

            for (int i = 0; i < m_nowDot; i++)
            {
                writeList += ".";
            }

            m_dot.text = writeList;
        }
		
		
	}
}
