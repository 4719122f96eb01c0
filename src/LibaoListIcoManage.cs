/*
 * Opens and closes the gift icon list. open links the active icons in array order, each one
 * getting the previous icon through setNext and open. It opens the bar for the active count and
 * starts the first icon. close shrinks the bar and closes from the last active icon. Start shows
 * m_sanjiao only when at least one icon is active and resets its m_nowShow to -1.
 */
using UnityEngine;

public class LibaoListIcoManage : MonoBehaviour
{
    public LibaoListTiao m_tiao;

    public LibaolistIcoRun[] m_list;

    public GameObject m_sanjiao;

    void Start()
    {
        int length = 0;
        for (int i = 0; i < m_list.Length; ++i)
        {
            if (m_list[i].gameObject.activeSelf)
            {
                length = 1;
                break;
            }
        }

        if (m_sanjiao != null)
        {
            if (length == 0)
            {
                m_sanjiao.SetActive(false);
            }
            else
            {
                m_sanjiao.SetActive(true);
                m_sanjiao.GetComponent<LibaoListOpenIco>().m_nowShow = -1;
            }
        }
    }

    public void open()
    {
        // Starts at 1 and grows per active icon, so length - 1 is the active count. Three active
        // icons give SclOpen(3).
        int length = 1;
        LibaolistIcoRun tmp = null;
        LibaolistIcoRun first = null;

        for (int i = 0; i < m_list.Length; ++i)
        {
            if (m_list[i].gameObject.activeSelf)
            {
                if (first == null)
                {
                    first = m_list[i];
                }

                if (tmp != null)
                {
                    tmp.setNext(m_list[i]);
                    m_list[i].open(tmp);
                }

                tmp = m_list[i];

                length++;
            }
        }

        m_tiao.SclOpen(length - 1);

        if (first != null)
        {
            first.startOpen();
        }

    }

    public void close()
    {
        m_tiao.SclClose();

        LibaolistIcoRun last = null;
        for (int i = 0; i < m_list.Length; ++i)
        {
            if (m_list[i].gameObject.activeSelf)
            {
                last = m_list[i];
            }
        }

        if (last != null)
        {
            last.close();
        }
    }

    /// <summary>
    /// Returns false when no bar is assigned.
    /// </summary>
    public bool getIsEnd()
    {
        if (m_tiao != null)
            return m_tiao.getIsEnd();
        return false;
    }
}
