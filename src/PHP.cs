/*
 * Sends HTTP requests through a lazily created singleton component and turns each reply into a
 * message ID and payload that callers read through public flags. A coroutine waits for the
 * download and hands successful text to ParketParsing, which only stores it and raises m_bRecvMsg.
 * The next Update then dispatches on the message ID, filling DataManager's rank table for rank
 * loads and setting m_bRecvComplete. A separate frame timer raises m_bNoAnswer when a tracked
 * request gets no reply within 20 seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PHP : MonoBehaviour
{
    private static PHP s_Instance = null;
    private static GameObject container = null;
    public bool m_bRecvMsg = false;
    public bool m_bRecvComplete = false;
    public int m_nMsgID;
    private string m_strReqMsg;
    private float m_fSendTime = 0;
    private bool m_bPacketSend = false;
    public bool m_bNoAnswer = false;

    /// <summary>
    /// The first access creates a GameObject named "PHP" carrying this component, and later
    /// accesses return that same component.
    /// </summary>
    static public PHP Instance
    {
        get
        {
            // Instance is requested for the first time, we create it.
            if (s_Instance == null)
            {
                container = new GameObject();
                container.name = "PHP";

                s_Instance = container.AddComponent(typeof(PHP)) as PHP;
            }
            return s_Instance;
        }
    }

    void Start()
    {
   
    }

    void Update()
    {
        // The timeout check runs before the reply is handled, so a reply and the timeout can both
        // land in one frame; UpdatePacket then clears m_bNoAnswer again.
        UpdatePacketTime();
        UpdatePacket();
    }

    void UpdatePacketTime()
    {
        if (m_bPacketSend == false)
            return;

        m_fSendTime += Time.deltaTime;
        // Time is summed from frame deltas, so it counts only while Update runs.
        if (m_fSendTime > 20.0f)
        {
            m_bPacketSend = false;
            m_fSendTime = 0.0f;
            m_bNoAnswer = true;
        }
    }

    void UpdatePacket()
    {
        if (m_bRecvMsg == false)
            return;

        m_bRecvMsg = false;
        m_bPacketSend = false;
        m_bNoAnswer = false;
        m_fSendTime = 0.0f;
        
        // Each line of the payload is one row, and its fields are separated by '!'.
        string[] strMsgArray = m_strReqMsg.Split('\n');
        int nMsgArrayLength = strMsgArray.Length;

        switch (m_nMsgID)
        {
            case (int)eMSGID.LOAD_RANK:
                {
                    int nRow = 0;
                    int nRankType = (int)DataManager.Instance.m_eRankType;

                    // The last piece after splitting is not parsed: a payload "r1\nr2\n" gives
                    // three pieces and two rows.
                    DataManager.Instance.m_RankLength[nRankType] = nMsgArrayLength-1;
                    for (int j = 0; j < nMsgArrayLength-1; ++j)
                    {
                        int n = 0;
                        string[] strRankInfo = strMsgArray[nRow].Split('!');
                        // Fields are read in a fixed order (rank, name, level, char, score, kill,
                        // time), and a row with fewer than seven fields or a non-numeric field
                        // throws here.
                        DataManager.Instance.m_RankList[nRankType, j].nRank = Convert.ToInt32(strRankInfo[n]); ++n;
                        DataManager.Instance.m_RankList[nRankType, j].strRankName = strRankInfo[n]; ++n;
                        DataManager.Instance.m_RankList[nRankType, j].nRankLv = Convert.ToInt32(strRankInfo[n]); ++n;
                        DataManager.Instance.m_RankList[nRankType, j].nRankChar = Convert.ToInt32(strRankInfo[n]); ++n;
                        DataManager.Instance.m_RankList[nRankType, j].nRankScore = Convert.ToInt32(strRankInfo[n]); ++n;
                        DataManager.Instance.m_RankList[nRankType, j].nRankKill = Convert.ToInt32(strRankInfo[n]); ++n;
                        DataManager.Instance.m_RankList[nRankType, j].nRankTime = Convert.ToInt32(strRankInfo[n]); ++n;
                        
                        ++nRow;
                    }

                    m_bRecvComplete = true;
                }
                break;

            case (int)eMSGID.CHECK_UPDATE: m_bRecvComplete = true; break;
            case (int)eMSGID.UPDATE_RANK: m_bRecvComplete = true; break;
            case (int)eMSGID.CHANGE_USERINFO: m_bRecvComplete = true; break;
        }

    }

    public void ParketParsing( string strMsg )
    {
        string[] strMsgArray = strMsg.Split('|');
        int nMsgCount = strMsgArray.Length;

        string strMsgID = strMsgArray[0];

        // A reply with no '|' gives one piece, so the payload becomes empty; with several '|',
        // only the second piece is kept.
        if( nMsgCount < 2 )
        {
            m_nMsgID = Convert.ToInt32(strMsgID);
            m_strReqMsg = string.Empty; 
        }
        else
        {
            m_nMsgID = Convert.ToInt32(strMsgID);
            m_strReqMsg = strMsgArray[1];
        }

        m_bRecvMsg = true;
    }

    public void SendPacket(string strURL, bool bLog = false)
    {
        m_fSendTime = 0.0f;
        m_bNoAnswer = false;
        m_bPacketSend = false;

        // With bLog set, the request is still sent and its reply still parsed, but no timeout is
        // tracked.
        if (bLog == false)
           m_bPacketSend = true;

        GET(strURL);
    }

    public WWW GET(string url)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
        return www;
    }

    public WWW POST(string url, Dictionary<string, string> post)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        WWW www = new WWW(url, form);

        StartCoroutine(WaitForRequest(www));
        return www;
    }

    public string GetReqMsg()
    {
        return m_strReqMsg;
    }

    private IEnumerator WaitForRequest(WWW www)
    {
        // Suspends the coroutine until the download finishes, successfully or not.
        yield return www;
        // check for errors
        if (www.error == null)
        {
            // A failed request leaves the flags untouched, so only the timeout reports it.
            ParketParsing(www.text);
            Debug.Log("WWW Ok!: " + www.text);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

}
