/*
 * Shows the device code and lets the player send the saved account's values to the server with the
 * repair button. Update reacts to the reply codes. "1003" enables the confirm button. "1004"
 * rewrites and saves the account, then moves to the CompanyLogo scene. Start loads the saved
 * account before any button press reads it.
 */
using UnityEngine;

public class Warning : MonoBehaviour
{
    public UILabel m_lbCode = null;

	public UIButton m_ibRepair = null;
	public UIButton m_ibConfirm = null;

	private string m_strdeviceUniqueIdentifier;

	private bool m_bRepair; 

	// Use this for initialization
	void Start ()
	{
		m_strdeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
		
		m_lbCode.text = "CODE : " + m_strdeviceUniqueIdentifier;

		// Confirm stays disabled until a "1003" reply arrives.
		m_ibConfirm.isEnabled = false;

		if ( DataManager.Instance.GetSaveData ().IsHaveFile (SAVE.FILE) )
		{
			DataManager.Instance.SetAccount( DataManager.Instance.GetSaveData ().LoadGameData<SaveData> (SAVE.FILE).GetAccount() );
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if ( PHP.Instance.m_bRecvMsg == false )
			return;

		if ( PHP.Instance.GetReqMsg() == "1003" )
		{
			m_ibConfirm.isEnabled = true;
			m_ibRepair.isEnabled = false;
		}
		else if ( PHP.Instance.GetReqMsg() == "1004" )
		{
			// A further "1004" reply after repair has begun returns here without clearing the
			// received flag or touching the buttons.
			if ( m_bRepair == true )
			{
				return ;
			}

			m_ibConfirm.isEnabled = false;
			m_ibRepair.isEnabled = false;

			m_bRepair = true;

			Repair(); 
		}

		PHP.Instance.m_bRecvMsg = false;
	}

	private void Repair()
	{
		DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier = m_strdeviceUniqueIdentifier;
		// The count is set to the fixed value 995 before the account is copied into the save data
		// and written, which happens before the scene change.
		DataManager.Instance.GetAccount().m_nCount = 995;

		DataManager.Instance.GetSaveData ().SetAccount( DataManager.Instance.GetAccount() );
		DataManager.Instance.GetSaveData ().SaveGameData<SaveData> (DataManager.Instance.GetSaveData (), SAVE.FILE);

		Application.LoadLevel ("CompanyLogo");
	}

	public void OnPressRepair ()
	{
		// The id parameter carries this device's identifier, while mac carries the identifier
		// stored in the loaded account, so the two can differ.
		PHP.Instance.SendPacket ("http://game-server.example/l4dfps/reqWarning.php?id=" 
		                        	+ m_strdeviceUniqueIdentifier +
		                         "&mac=" 
		                        	+ DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier +
						        "&gold=" 
		   						 	+ DataManager.Instance.GetAccount().GetGold() +
						         "&cash=" 
                           		 	+ DataManager.Instance.GetAccount().GetCash() +
						         "&freecash=" 
		   						 	+ DataManager.Instance.GetAccount().GetFreeCash() +
						        "&stamina=" 
		   						 	+ DataManager.Instance.GetAccount().GetStamina() +
						        "&count=" 
		   						 	+ DataManager.Instance.GetAccount().m_nCount, true);		
	}

	public void OnPressConfirm ()
	{
		PHP.Instance.SendPacket ("http://game-server.example/l4dfps/unLockWarning.php?id=" + m_strdeviceUniqueIdentifier, true);
	}

}
