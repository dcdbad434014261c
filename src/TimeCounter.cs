/*
 * Stopwatch that, while running, adds frame time to m_timeSpend and writes it to a label as hours,
 * minutes, seconds and optionally milliseconds. StartCount resets and starts it; OnStop pauses it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
    public Text text_timeSpend;

    private int m_hour;             //become switch parameter
    private int m_minute;           //become switch parameter    
    private int m_second;           //become switch parameter
    private int m_millisecond;      //become switch parameter

    private bool m_startFlag;

    public float m_timeSpend;

    void Start()
    {
        
    }

    void Update()
    {
        if(m_startFlag == true)
        {
            m_timeSpend += Time.deltaTime;

            // Example: 3725.25 s gives 1 h, 2 min, 5 s and 250 ms, shown as 01:02:05.250. D2 pads
            // the hours but does not cap them above 99.
            m_hour = ((int)m_timeSpend) / 3600;
            m_minute = (((int)m_timeSpend) - m_hour * 3600) / 60;
            m_second = ((int)m_timeSpend) - m_hour * 3600 - m_minute * 60;
            m_millisecond = (int)((m_timeSpend - (int)m_timeSpend) * 1000);

            if (n_msEnable == true)
                text_timeSpend.text = string.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}", m_hour, m_minute, m_second, m_millisecond);
            else
                text_timeSpend.text = string.Format("{0:D2}:{1:D2}:{2:D2}", m_hour, m_minute, m_second);
            
        }
    }
    public void StartCount(bool bEnableMS = true)
    {
        n_msEnable = bEnableMS;

        m_timeSpend = 0.0f;
        m_startFlag = true;
    }
    public void OnStop()
    {
        m_startFlag = false;
    }

    public string milSecond()
    {
        // Returns the text after the dot, such as "250", so it relies on the millisecond format
        // being enabled.
        string s = text_timeSpend.text.Split('.')[1];
        return s;
    }

    private bool n_msEnable = true;
}
