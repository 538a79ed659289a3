/*
 * Plays the ending: m_fAccelator counts seconds since the scene began and doubles as the plane's
 * forward speed and the timeline clock. The plane climbs in stages after 14, 17 and 19 seconds,
 * and the ending music replaces the scene audio near 17 seconds. After 19 seconds a fade covers
 * the screen, and once it is opaque the credits scroll with a skip button. Start applies the
 * account's graphics tier, and each frame the camera follows the plane after UpdateAction has
 * moved it.
 */
using UnityEngine;

public class GameEnding : MonoBehaviour
{
	public UISprite m_sprNight;
	public UISprite m_sprDayOverBG;
	public UISprite m_sprFade;
	
	public UIButton m_ibSkipStffRoll;
	public UISprite m_sprSkipStffRoll;
	public UILabel m_lbSkipStffRoll;

	private float m_fFadeCount;

	public GameObject m_objPlayer;
	private PLAYER_STATUS m_ePlayerStaus;
	
	private float m_fAccelator;
	private bool m_bPlaneFlySound;
	
	public GameObject m_objCredit;
	private float m_fCreditCount = -1800f;
	private bool m_bEnableCredit;
	
	private float m_fEscapeVolume = 0.4f;
	
	private AudioClip m_acBGM;
	private AudioClip m_acPlaneFly;
	
	private Vector3 m_vecCameraFixedPos = new Vector3( 9f, 10f, 0f );
	
	//initialize
	void Start ()
	{
		InitGraphicsOption();
		
		LoadSound();
		
		// Clears the result flag on entry; the skip controls stay hidden here, and UpdateAction
		// later enables only the button and label, never the sprite.
		DataManager.Instance.m_bResult = false;
		
		m_sprDayOverBG.enabled = false;
		
		m_sprNight.enabled = DataManager.Instance.m_bNight;
		
		m_ibSkipStffRoll.isEnabled = false;
		m_sprSkipStffRoll.enabled = false;
		m_lbSkipStffRoll.enabled = false;
	
		m_sprFade.enabled = false;
	
		m_objCredit.SetActive( false );
	}
	
	void LoadSound()
	{
		m_acBGM = SoundManager.Instance.LoadAudioClip( "Music/bgm_ending" );
		m_acPlaneFly = SoundManager.Instance.LoadAudioClip( "Sound/plane_fly_new" );
	}
	
	void InitGraphicsOption()
	{
		int nWidth = DataManager.Instance.m_Resolution.nWidth;
		int nHeight = DataManager.Instance.m_Resolution.nHeight;
		
		//load components
		UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette = 
		this.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
		
		UnityStandardAssets.ImageEffects.BloomAndFlares bloom = 
		this.GetComponent<UnityStandardAssets.ImageEffects.BloomAndFlares>();
		
		UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion ssao = 
		this.GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>();
		
		Light tempSun = GameObject.Find( "Directional light" ).GetComponent<Light>();
		
		//graphics options		
		if( DataManager.Instance.GetAccount().m_nGraphics <= 0 )
		{
			vignette.enabled = false;
			bloom.enabled = false;
			ssao.enabled = false;
			
			tempSun.shadowStrength = 0f;
			
			if( nWidth > 640 && nHeight > 360 )
			{
				Screen.SetResolution( 640, 360, true );

				DataManager.Instance.m_Resolution.bChangeResolution = true;
			}
			
			return;
		}
		
		if( DataManager.Instance.GetAccount().m_nGraphics <= 1 )
		{
			vignette.enabled = false;
			bloom.enabled = false;
			
			if( nWidth > 800 && nHeight > 480 )
			{
				Screen.SetResolution( 800, 480, true );
				
				DataManager.Instance.m_Resolution.bChangeResolution = true;
			}
			
			return;
		}
		
		if( DataManager.Instance.GetAccount().m_nGraphics <= 2 )
		{
			bloom.enabled = false;
			ssao.enabled = false;
			
			if( nWidth > 1024 && nHeight > 600 )
			{
				Screen.SetResolution( 1024, 600, true );
				
				DataManager.Instance.m_Resolution.bChangeResolution = true;
			}
			
			return;
		}
		
		if( DataManager.Instance.GetAccount().m_nGraphics <= 3 )
		{
			ssao.enabled = false;
			
			if( nWidth > 1280 && nHeight > 720 )
			{
				Screen.SetResolution( 1280, 720, true );
				
				DataManager.Instance.m_Resolution.bChangeResolution = true;
			}
			
			return;
		}
	}
	
	void Update ()
	{
		UpdateAction();
		ControlCamera();
	}
	
	void UpdateAction()
	{
		
		// Adding deltaTime each frame makes this the elapsed seconds, and using it as the speed
		// gives steady acceleration: at 10 s the plane covers 10 units per second.
		m_fAccelator += Time.deltaTime;
		
		m_objPlayer.transform.Translate( Vector3.forward * Time.deltaTime * m_fAccelator );
		
		// Tested highest first, so one climb rate applies per frame: 1 unit/s after 14 s, 2 after
		// 17 s and 15 after 19 s.
		if( m_fAccelator > 19f )
		{
			m_objPlayer.transform.Translate( Vector3.up * Time.deltaTime * 15f );
			
			// The frame that crosses 19 s only shows the fade at alpha 0; later frames add 0.4 per
			// second, so it is opaque 2.5 s later.
			if( !m_sprFade.enabled )
			{
				m_sprFade.enabled = true;
				m_sprFade.alpha = 0f;
			}
			else if( m_sprFade.enabled )
			{
				m_fFadeCount += Time.deltaTime * 0.4f;
				
				m_sprFade.alpha = m_fFadeCount;
				
				if( m_sprFade.alpha >= 1f )
				{
					m_sprFade.alpha = 1f;
					
					// Credits start at -1300 on the first opaque frame and rise 25 units per
					// second, so the skip button appears 12 s later at -1000 and the roll stops at
					// 1140 after about 97.6 s.
					if( !m_bEnableCredit )
					{
						m_bEnableCredit = true;
						m_fCreditCount = -1300f;
						m_objCredit.SetActive( true );
					}
					
					else if( m_bEnableCredit )
					{
						if( m_fCreditCount > -1000f && !m_ibSkipStffRoll.isEnabled )
						{
							m_ibSkipStffRoll.isEnabled = true;
							m_lbSkipStffRoll.enabled = true;
						}
						
						m_fCreditCount += Time.deltaTime * 25f;
						
						if( m_fCreditCount >= 1140f )
						{
							m_objCredit.transform.localPosition = new Vector3( 0f, 1140f, 0f ); 
						}
						else 
						{
							m_objCredit.transform.localPosition = new Vector3( 0f, m_fCreditCount, 0f ); 
						}
					}
				}
			}
		}
		else if( m_fAccelator > 17f )
		{
			m_objPlayer.transform.Translate( Vector3.up * Time.deltaTime * 2f );
			
			// One-shot switch: plays the fly-past clip, stops the plane's and the scene's
			// AudioSources, then loops the ending music at 0.5.
			if( !m_bPlaneFlySound )
			{
				m_bPlaneFlySound = true;
				
				SoundManager.Instance.PlayAudioClip( m_acPlaneFly, false );

				m_objPlayer.GetComponent<AudioSource>().Stop();
				this.GetComponent<AudioSource>().Stop();
			
				SoundManager.Instance.PlayAudioClip( m_acBGM, true, 0.5f );
			}
		}
		else if( m_fAccelator > 14f )
		{
			m_objPlayer.transform.Translate( Vector3.up * Time.deltaTime * 1f );
		}

		// Runs alongside the climb branches: the scene's own AudioSource loses 1 volume per second
		// from 0.4, so it reaches 0 within this half-second window and is held there.
		if( m_fAccelator > 16.5f && m_fAccelator < 17f )
		{
			m_fEscapeVolume -= Time.deltaTime;
			
			if( m_fEscapeVolume <= 0f )
			{
				m_fEscapeVolume = 0f;
			}
			
			this.GetComponent<AudioSource>().volume = m_fEscapeVolume;
		}
	}
	
	void ControlCamera()
	{
		// The camera keeps a fixed offset from the plane and never rotates.
		Camera.main.transform.position = m_objPlayer.transform.position + m_vecCameraFixedPos;
	}
	
	public void OnPressResultPopup()
	{
		Application.LoadLevel( "Lobby" );
	}
}
