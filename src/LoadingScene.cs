/*
 * Shows a random tip, text 1201 to 1206 in the account language, and fills the progress bar over
 * 1.5 seconds. Once the bar is full it loads the current story day's scene, or Infinity in any
 * other mode.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
	public UISprite m_sprLoadingProgress;
	
	float m_fLoading = 0.0f;
	
	public UILabel m_lbTip;
	
	// Use this for initialization
	void Start ()
	{
		InitTip();
		
		m_sprLoadingProgress.fillAmount = m_fLoading;
	}
	
	void InitTip()
	{
		int nTip = Random.Range( 0, 6 );
		
		if( DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean )
		{
			m_lbTip.text = DataManager.Instance.GetTextData().GetComment_kr( 1201 + nTip );	
		}
		else if( DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean )
		{
			m_lbTip.text = DataManager.Instance.GetTextData().GetComment( 1201 + nTip );	
		}
	}
	
	void Update ()
	{
		m_fLoading += Time.deltaTime / 1.5f;
	
		m_sprLoadingProgress.fillAmount = m_fLoading;
		
		if( m_fLoading >= 1f )
		{
			if( DataManager.Instance.m_nGameMode == GameMode.STORY )
			{
				string strLevel = string.Empty;
				// Days below 10 get a leading zero: day 3 loads Day03 and day 12 loads Day12.
				if( DataManager.Instance.m_nDay < 10 )
				{
					strLevel = "Day0" + DataManager.Instance.m_nDay;
				}
				else if( DataManager.Instance.m_nDay >= 10 )
				{
					strLevel = "Day" + DataManager.Instance.m_nDay;
				}

				Application.LoadLevel( strLevel );
			}
			else
			{
				Application.LoadLevel( "Infinity" );
			}
		}
	}
}
