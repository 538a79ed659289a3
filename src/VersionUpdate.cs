/*
 * Runs the update screen. Start asks the server for an update URL, and Update stores the reply
 * when it arrives. The update button opens a store page chosen by the device string.
 */
using UnityEngine;

public class VersionUpdate : MonoBehaviour
{
    string m_strDevice = "android";
    string m_strUpdateURL = string.Empty;

	// Use this for initialization
	void Start ()
    {
        PHP.Instance.SendPacket("http://game-server.example/l4dfps/checkversionurl.php?device=" + m_strDevice, true);
	}
	
	// Update is called once per frame
	void Update ()
    {
        UpdateNetwork();
    }

    private void UpdateNetwork()
    {
        if (PHP.Instance.m_bRecvMsg == false)
            return;

        m_strUpdateURL = PHP.Instance.GetReqMsg();

        PHP.Instance.m_bRecvMsg = false;
    }

    public void OnUpdateButton()
    {

        if (m_strDevice == "ios")
        {
            Application.OpenURL("itms-apps://" + m_strUpdateURL);
        }
        else if (m_strDevice == "android")
        {
            // The android branch opens a fixed store page and does not use the fetched URL.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.FenveTix.Last4Dead");
        }
    }
}
