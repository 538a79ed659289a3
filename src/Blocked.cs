/*
 * Shows this device's unique identifier on a blocked-device screen and talks to the server through
 * PHP.Instance. Start loads the saved account so OnPressRepair can send its gold, cash, free cash
 * and stamina. Update polls for a server reply each frame and switches the buttons. On reply 1002
 * it loads the CompanyLogo scene once.
 */
using UnityEngine;

public class Blocked : MonoBehaviour {

    // 에디터에서 확인
    public UILabel m_lbCode;                                                        // 기기 코드
    public UIButton m_ibRepair;                                                     // 복구 버튼
    public UIButton m_ibConfirm;                                                    // 확인 버튼

    private string m_strdeviceUniqueIdentifier;                             // 기기 UUID(Unique Device ID)
    private bool m_bRepair;                                                                 // 복구 여부

	void Start () {
        m_strdeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

        m_lbCode.text = "CODE : " + m_strdeviceUniqueIdentifier;

        // Confirm stays disabled until the server replies 1001, which also turns off Repair.
        m_ibConfirm.isEnabled = false;

        // Without a save file, OnPressRepair sends whatever account DataManager already holds.
        if(DataManager.Instance.GetSaveData().IsHaveFile(SAVE.FILE)
            == true)
        {
            DataManager.Instance.SetAccount(
                DataManager.Instance.GetSaveData().
               LoadGameData<SaveData>(SAVE.FILE).GetAccount());
        }
    }
	
	void Update () {
        // 서버로부터 메시지를 받았다면
        if (PHP.Instance.m_bRecvMsg == true)
        {
            // 서버로부터 받은 메시지가 뭐냐
            if (PHP.Instance.GetReqMsg() == "1001")
            {
                m_ibConfirm.isEnabled = true;
                m_ibRepair.isEnabled = false;
            }
            else if (PHP.Instance.GetReqMsg() == "1002")
            {
                // m_bRepair makes the scene load run only once, even if 1002 is read again before
                // the level changes.
                if (m_bRepair == true)
                    return;

                m_ibConfirm.isEnabled = false;
                m_ibRepair.isEnabled = false;

                m_bRepair = true;

                Repair();
            }

            // 메시지 받음을 처리
            PHP.Instance.m_bRecvMsg = false;
        }
    }

    void Repair()
    {
        Application.LoadLevel("CompanyLogo");
    }

    /// <summary>
    /// Sends the device id with the account's current values. The reply is handled in Update, not
    /// here.
    /// </summary>
    public void OnPressRepair()
    {
        // 복구 메시지 송신
        PHP.Instance.SendPacket(
            "http://game-server.example/l4dfps/reqBlocked.php?id=" + m_strdeviceUniqueIdentifier +
            "&gold=" + DataManager.Instance.GetAccount().GetGold().ToString() +
            "&cash=" + DataManager.Instance.GetAccount().GetCash() +
            "&freecash=" + DataManager.Instance.GetAccount().GetFreeCash() +
            "&stamina=" + DataManager.Instance.GetAccount().GetStamina(), true);
    }

    /// <summary>
    /// Sends only the device id. Its reply is also read by Update.
    /// </summary>
    public void OnPressConfirm()
    {
        // 확인 메시지 송신
        PHP.Instance.SendPacket("http://game-server.example/l4dfps/unBlocked.php?id=" + m_strdeviceUniqueIdentifier, true);
    }
}
