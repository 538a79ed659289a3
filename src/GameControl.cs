using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Random = UnityEngine.Random;
using UnityStandardAssets.ImageEffects;

public class GameControl : MonoBehaviour
{
	/// <summary>
	/// ControlCamera keeps this camera 19 units below the main camera every frame, and UpdateResult
	/// disables it when the result popup opens.
	/// </summary>
	public Camera m_MiniMapCamera;

	// Option Menu
	public GameObject m_objPauseMenu;
	public UILabel m_lbResume;
	public UILabel m_lbBacktoLobby;
	public UILabel m_lbControllerSetup;
	public UILabel m_lbEasyControl;
	public UILabel m_lbNormalControl;
	public UILabel m_lbSensitive;
	public UIToggle m_tgEasyControl;
	public UIToggle m_tgNormalControl;
	public UISlider m_sldSensitive;	
	/// <summary>
	/// Set by OnPressPauseMenu and cleared by OnPressResume; UpdateOption copies the pause-menu
	/// toggles and slider into the account only while it is true.
	/// </summary>
	private bool m_bPauseEnable;

	public GameObject m_objMessageBox;
	public UIButton m_ibMessageNo;
	public UIButton m_ibMessageYes;
	public UIButton m_ibMessageOK;
	public UILabel m_lbMessage;
	/// <summary>
	/// Kind of box on screen; UpdateMessageBox closes only the yes/no kind by itself, after 2
	/// seconds of scaled time, so it stays open while Time.timeScale is 0.
	/// </summary>
	private MessageBoxType m_eMessagBoxType;
	/// <summary>
	/// Action the open box belongs to; OnPressMessageBoxButton reads it after closing the box,
	/// which works because SetMessageBox(false) returns before it would overwrite this field.
	/// </summary>
	private MESSAGE_TYPE m_eMessageType;
	private float m_fMessageTime;
	private string m_strMessage = string.Empty;
	
	// ResultView
	public GameObject m_objResultPopup;
	public UISprite m_sprResultPopup;
	public UISprite m_sprResultText;
	public UISprite m_sprResultStar1;
	public UISprite m_sprResultStar2;
	public UISprite m_sprResultStar3;
	public UISprite m_sprResultCheck1;
	public UISprite m_sprResultCheck2;
	public UISprite m_sprResultCheck3;
	public UISprite m_sprResultCheck4;
	public UISprite m_sprResultExp;
	public UILabel m_lbResultLv;
	public UILabel m_lbResultExpReward;
	public UILabel m_lbResultGoldReward;
	public UILabel m_lbResultScoreReward;
	public UILabel m_lbHitRate;
	public UILabel m_lbZombieKill;
	public UILabel m_lbCombo;
	/// <summary>
	/// Once true, SetResult returns at its top and most per-frame methods and input handlers return
	/// early, so the outcome of a stage is decided only once.
	/// </summary>
	private bool m_bResult;
	/// <summary>
	/// Makes the result sound play only on the first frame of the 2.0 to 2.2 second window in
	/// UpdateResult.
	/// </summary>
	private bool m_bResultPopup;
	/// <summary>
	/// Seconds since the result started; the popup opens at 2 seconds and reward counting starts at
	/// 2.2 seconds.
	/// </summary>
	private float m_fResultOpenCount;
	/// <summary>
	/// Displayed reward values that UpdateResult raises by 2000 per second until each reaches its
	/// DataManager total.
	/// </summary>
	private float m_fResultScore;
	private float m_fResultExp;
	private float m_fResultExpGauge;
	private float m_fResultGold;
	/// <summary>
	/// Experience at stage start; UpdateResult sets the player's experience to this plus the
	/// counted amount each frame, so repeated calls do not add the same gain twice.
	/// </summary>
	private int m_nStartExp;

	/// <summary>
	/// Star and result-text scales start at 2.5 and shrink to 1 at 5 units per second, which takes
	/// 0.3 seconds; each star reaching 1 reveals the next one.
	/// </summary>
	private float m_fResultStar1Scale = 2.5f;
	private float m_fResultStar2Scale = 2.5f;
	private float m_fResultStar3Scale = 2.5f;
	/// <summary>
	/// Whole stars earned, truncated from the fractional sum built in SetResult; 0 when the player
	/// has no HP left.
	/// </summary>
	private int m_nResultStarCount = 0;
	private float m_fResultTextScale = 2.5f;

	// Msg
	public UILabel m_lbInstanceMessage;
	/// <summary>
	/// Seconds the instance message has been visible; UpdateInstanceMessage hides it after 5.
	/// </summary>
	private float m_fInstanceMessageTime;

	// Timer
	public UISprite m_sprDay10;
	/// <summary>
	/// Digit sprites of the day number and the in-game clock; UpdateTimerUI sets each sprite name
	/// from one decimal digit.
	/// </summary>
	public UISprite m_sprDay01;
	public UISprite m_sprHour10;
	public UISprite m_sprHour01;
	public UISprite m_sprMin10;
	public UISprite m_sprMin01;
	public UISprite m_sprSecPoint;
	public UILabel m_lbPlayTimerMin;
	public UILabel m_lbPlayTimerSec;
	public UILabel m_lbPlayTimerPoint;
	/// <summary>
	/// Seconds shown as minutes and seconds: story mode counts down from 480 by day or 300 by night
	/// and stops at 0, unlimited mode counts up from 0 and copies the value into
	/// DataManager.m_nPlayTime.
	/// </summary>
	private float m_fPlayTimer;
	/// <summary>
	/// In-game clock in seconds, shown with value/60 on the hour digits and value%60 on the minute
	/// digits; by day it starts at 600 (10:00) and grows 1 per second, so after 480 seconds it
	/// reads 18:00.
	/// </summary>
	private float m_fTimerPlayTimer;
	/// <summary>
	/// Story countdown to day-over or night end: by day 960 falling 2 per second, which takes the
	/// same 480 seconds as m_fPlayTimer; by night 300 falling 1 per second. In unlimited mode it
	/// counts up and is stored as the account's best time.
	/// </summary>
	private float m_fTimerPlayCount;
	private float m_fTimerRate = 1.0f;
	/// <summary>
	/// Blink cycle of the clock separator: shown for the first 0.5 seconds of each second and
	/// hidden for the rest.
	/// </summary>
	private float m_fTimeSecPoint;

	// Combo Text
	public UISprite m_sprComboText;
	/// <summary>
	/// Tens and ones digit sprites of the combo count, filled by SetCombo.
	/// </summary>
	public UISprite m_sprComboCount10;
	public UISprite m_sprComboCount1;
	
	// InGame_UI
	public UISprite m_sprNight;
	public UISprite m_sprDayOverBG;
	public UISprite m_sprPicture;
	public UISprite m_sprHP;
	public UISprite m_sprExp;
	public UISprite m_sprHeartBeat;
	public UISlider m_sldHPBar;
	public UISlider m_sldEnduranceBar;
	public UILabel m_lbName;
	public UILabel m_lbLevel;
	public UILabel m_lbReload;
	public UISprite m_sprReload;
	
	// Item Pae
	public UIButton[] m_ibItemSlot = new UIButton[3];
	/// <summary>
	/// Three quick-item slots; m_nItemSlot holds item IDs with 0 meaning empty, and
	/// m_bItemTypeConsume is true while a slot holds a usable consume or grenade item.
	/// </summary>
	public UISprite[] m_sprItemSlotIcon = new UISprite[3];
	public int[] m_nItemSlot = new int[3];
	public bool[] m_bItemTypeConsume = new bool[3];
	/// <summary>
	/// Raises endurance recovery from 5 to 7 per second and lowers the drain while moving from 2.0
	/// to 1.6 per second.
	/// </summary>
	bool m_bHaveStaminaItem;
	
	// 플레이어
	bool m_bMoveStop = true;
	/// <summary>
	/// True once the standing animation has been sent; UpdateAction flips it on each stop or start
	/// of movement so the idle or walk animation is sent only once per change.
	/// </summary>
	private GameObject m_objPlayer;
	private PLAYER_STATUS m_ePlayerStaus;
	private MOVE_STATUS m_eMoveStaus;
	private Vector3 m_vecPlayerPos;
	private Vector3 m_vecCameraFixedPos = new Vector3(9.0f, 10.0f, 0);
	/// <summary>
	/// Seconds standing still without reloading or waiting to refire; after 3 a random idle motion
	/// plays and the weapon is put away.
	/// </summary>
	private float m_fIdleTime;
	/// <summary>
	/// Heart-beat overlay pulse: the time rises and falls between 0 and a peak, m_bHeartBeat tells
	/// which way it is going, and the value is used as the overlay alpha.
	/// </summary>
	private float m_fHeartBeatTime;
	bool m_bHeartBeat;
	private bool m_bPlayerDead;
	/// <summary>
	/// Set to true only in UpdateHP when the HP slider drops below 0.3; nothing in this class
	/// clears it, so one dip costs the no-critical star bonus for the whole stage.
	/// </summary>
	private bool m_bCritical;
	
	// 총건
	public UISprite m_sprGunPic;
	/// <summary>
	/// Ammo labels refreshed by UpdateBullet.
	/// </summary>
	public UILabel m_lbMagazine;
	public UILabel m_lbBullet;
	/// <summary>
	/// The player's "GunFirePoint" child; bullets, muzzle flash and smoke spawn at its position and
	/// rotation, and SetWeapon moves it for each weapon and character.
	/// </summary>
	private Transform m_objGunfirePosition;
	private FirePosition m_FirePosition = new FirePosition();
	/// <summary>
	/// Current attack mode, set by the button handlers and read each frame by UpdateAction; grenade
	/// and punch timers set it back to e_STOP when they end.
	/// </summary>
	private ATTACK_STATUS m_eAttackStatus;

	// 발사 조준선
	public UISprite[] m_sprAimLine = new UISprite[4];
	
	// 재발사
	private float m_fReFire = 0.2f;
	/// <summary>
	/// After a shot m_bReFire is false until UpdateFire has counted past m_fReFire seconds, the
	/// selected weapon's refire time.
	/// </summary>
	private float m_fReFireTime;
	private bool m_bReFire = true;
	
	// 재장전
	private float m_fReload = 3.0f;
	/// <summary>
	/// While m_bReload is true UpdateFire counts up to m_fReload seconds, then moves bullets from
	/// the reserve into the magazine.
	/// </summary>
	private float m_fReloadTime;
	private bool m_bReload;
	/// <summary>
	/// Throttles the ammo label refresh to once every 0.1 seconds.
	/// </summary>
	private float m_fUpdateBullet = 0;

	// Aim
	private bool m_bAimMove;
	/// <summary>
	/// True while the joystick or a movement key is in use; it is passed to each fired bullet and
	/// widens the crosshair from 20 to 40 units in UpdateAim.
	/// </summary>
	private float m_fAimMovePos;
	
	// 무기 정보
	private Weapons[] m_stWeapon = new Weapons[3];
	/// <summary>
	/// Slots in m_stWeapon hold the stats built in SetEquipWeapon, and m_nLeftBullet holds each
	/// slot's reserve bullets outside the loaded magazine; the selection starts at slot 1 and Start
	/// moves it to the first slot with a weapon.
	/// </summary>
	private int m_nWeaponSelectSlot = 1;
	public WEAPON_TYPE m_eWeaponType = WEAPON_TYPE.e_PISTOL;
	private int[] m_nLeftBullet = new int[3];
	
	// Punch
	private bool m_bPunch;
	/// <summary>
	/// Punch state: m_fPunchTime is exactly 0 on the first frame after a press, which is when the
	/// punch object spawns; the punch ends at 0.48 seconds.
	/// </summary>
	private float m_fPunchTime;
	private bool m_bPunchCameraInit;
	private float m_fPunchCameraPosZ;
	
	// Grenade
	private bool m_bGrenade;
	/// <summary>
	/// Grenade state: the throw animation starts at time 0, the grenade spawns after 0.5 seconds
	/// and the throw ends after 1.5 seconds.
	/// </summary>
	private float m_fGrenadeTime;

	/// <summary>
	/// Starting values only; SetWeapon overwrites the accuracy and critical chance from the
	/// selected weapon.
	/// </summary>
	private int m_nAccurate = 70;
	private float m_fCritical = 10.0f;
	private float m_fCarAlarmTime;
	private int m_nAttackSpeed = 5;
	/// <summary>
	/// m_bDayOver is set once the story day countdown reaches 0 and makes zombies spawn every
	/// second with the day-over event; m_bDayOverBG is set once the screen has faded fully to
	/// black.
	/// </summary>
	private bool m_bDayOver;
	private bool m_bDayOverBG;
	private float m_fAutoMonsterSpawnCount;
	
	private float m_fMoveSpeed = 3.0f;

	/// <summary>
	/// Seconds elapsed in unlimited mode; it raises the zombie threshold, shortens the spawn
	/// interval and is passed to SetInfinityZombieStat.
	/// </summary>
	private float m_fAutoSpawnUnlimitCount;
	private int m_nAutoSpawnUnlimitZombie = 20;
    private Vector3 m_moveDirection = Vector3.zero;

	// Joystick
	private float m_JoyStickX;
	private float m_JoyStickY;

	// Touchpad
	private float m_TouchHorizontal;
	/// <summary>
	/// Touchpad axes of the last moved frame; only the horizontal one turns the player.
	/// </summary>
	private float m_TouchVertical;
	private float m_fRotation;
	
	// AdMob
	string m_addmob_appId;
	/// <summary>
	/// When m_bAdMobReward is set, the next UpdateAdMobReward saves and loads the lobby; it is set
	/// by the rewarded callback or when no reward video was ready.
	/// </summary>
	string m_addmob_ios_reward_id;
	string m_addmob_android_reward_id = "YOUR_ADMOB_REWARD_UNIT_ID";
	private GoogleMobileAds.Api.RewardBasedVideoAd m_addmob_rewardBasedVideo;
	private bool m_bAdMobReward;


	// AdMob Interstitial
	string m_admob_ios_interstitial_id;
	/// <summary>
	/// When m_bAdMobinterstitial is set, the next UpdateAdMobInter loads the lobby; it is set when
	/// the interstitial closes or was not loaded.
	/// </summary>
	string m_admob_android_interstitial_id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	private GoogleMobileAds.Api.InterstitialAd m_admob_interstitialAd;
	private bool m_bAdMobinterstitial;


	// sound
	AudioClip m_acBGM;
	/// <summary>
	/// m_acResult[0] plays on a survived stage and m_acResult[1] on death.
	/// </summary>
	AudioClip m_acAmbiance;
	AudioClip[] m_acResult = new AudioClip[2];
	AudioClip m_acHeartBeat;
	
	/// <summary>
	/// Grows only while the player stands still (in UpdateAction); UpdateSpawnMonster spawns once
	/// it passes 5 plus m_nZombieSpawnAddCount, a random 0 to 4.
	/// </summary>
	private float m_fZombieSpawnCount;
	private int m_nZombieSpawnAddCount;

	/// <summary>
	/// Order matters here: ads and graphics first, then per-stage state, then the player object
	/// that every later step uses, then weapons and items.
	/// </summary>
	void Start ()
	{
		InitGoogleAdModADS();

		InitGraphicsOption();

		DataManager.Instance.m_nGameState = GameState.PLAY;

		// The skybox material is chosen by the day or night flag set before this scene loaded.
		if ( !DataManager.Instance.m_bNight ) {
			gameObject.AddComponent<Skybox>().material = Instantiate(Resources.Load("sky_Day")) as Material;
		} else if ( DataManager.Instance.m_bNight ) {
			gameObject.AddComponent<Skybox>().material = Instantiate(Resources.Load("sky_Night")) as Material;
		}

		InitResult();
		InitStageTimer();
		InitPlayUI();
		DataManager.Instance.m_bVehicleAlarmEvent = false;
		LoadSound();

		// Selection slot 0 to 3 becomes 1 to 4 and picks the character prefab; any other value
		// leaves m_objPlayer null, and the code below uses it.
		int nSelectChar = DataManager.Instance.GetAccount().m_nCharSelectSlot + 1;
		if ( nSelectChar == 1 ) {
			m_objPlayer = Instantiate(Resources.Load("Character/Player_04")) as GameObject;
		} else if ( nSelectChar == 2 ) {
			m_objPlayer = Instantiate(Resources.Load("Character/Player_05")) as GameObject;
		} else if ( nSelectChar == 3 ) {
			m_objPlayer = Instantiate(Resources.Load("Character/Player_02")) as GameObject;
		} else if ( nSelectChar == 4 ) {
			m_objPlayer = Instantiate(Resources.Load("Character/Player_03")) as GameObject;
		}
		
		if ( nSelectChar == 1 ) {
			m_sprPicture.spriteName = "ui_face_02";
		} else if ( nSelectChar == 2 ) {
			m_sprPicture.spriteName = "ui_face_03";
		} else if ( nSelectChar == 3 ) {
			m_sprPicture.spriteName = "ui_face_01";
		} else if ( nSelectChar == 4 ) {
			m_sprPicture.spriteName = "ui_face_00";
		}

		// Fallback spawn point, replaced by the position of any object tagged "Start".
		m_objPlayer.transform.position = new Vector3( -133, 0, 125);
		
		GameObject objStart = GameObject.FindGameObjectWithTag("Start");
		if ( objStart != null ) {
			m_objPlayer.transform.position = objStart.transform.position;
		}
		
		// Character data IDs are the selection slot plus 1001, for example slot 2 reads ID 1003.
		int nSelectID = DataManager.Instance.GetAccount().m_nCharSelectSlot + 1001;
		m_lbName.text = DataManager.Instance.GetPlayerData().GetName(nSelectID);
		m_lbLevel.text = "Lv." + DataManager.Instance.GetAccount().GetPlayer().GetLevel().ToString();
		m_sprHeartBeat.enabled = false;
		m_sprHeartBeat.alpha = 0.0f;

		m_objGunfirePosition = m_objPlayer.transform.Find("GunFirePoint");

		// SetEquipWeapon must run before the slot search and SetWeapon below, because both read
		// m_stWeapon, which it fills.
		SetEquipWeapon();
		SetEquipItem();

		// Starting at slot 1, steps to the next slot with a weapon ID above 0, wrapping at the
		// slot count; for example with slot 1 empty and slot 2 filled it stops at 2. After 31
		// failed steps Start returns early and SetWeapon and SetPunch are skipped.
		int nTryCount = 0;
		while( m_stWeapon[m_nWeaponSelectSlot].nID <= 0 ) {
			m_nWeaponSelectSlot++;
			if ( m_nWeaponSelectSlot >= DataManager.Instance.GetAccount().GetPlayer().GetWeaponSlotCount() ) {
				m_nWeaponSelectSlot = 0;
			}
			nTryCount++;
			if ( nTryCount > 30 ) {
				return;
			}
		}
		// bFirstLoad fills every slot's magazine and reserve instead of telling PlayerControl to
		// switch weapon.
		SetWeapon(m_nWeaponSelectSlot, false, true);

		SetPunch();
	}

	/// <summary>
	/// The reward video object comes from RewardBasedVideoAd.Instance, a shared instance, so every
	/// handler added here is removed again in OnDestroy.
	/// </summary>
	void InitGoogleAdModADS()
	{
		// Add 모비, 구글 광고
		m_addmob_appId = "YOUR_ADMOB_APP_ID";

		MobileAds.Initialize (m_addmob_appId);

		m_addmob_rewardBasedVideo = RewardBasedVideoAd.Instance;

        m_addmob_rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        m_addmob_rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        m_addmob_rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        m_addmob_rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        m_addmob_rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        m_addmob_rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        m_addmob_rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        RequestAddMobRewardBasedVideo();

		// 인터 스트 알
		RequestAdMobInterstitialAd();
	}

	/// <summary>
	/// Only the interstitial held in the field at destroy time is unsubscribed, because
	/// RequestAdMobInterstitialAd replaces that object on each request.
	/// </summary>
	void OnDestroy()
	{
		m_addmob_rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
		m_addmob_rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
		m_addmob_rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
		m_addmob_rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
		m_addmob_rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		m_addmob_rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		m_addmob_rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;

		m_admob_interstitialAd.OnAdClosed -= HandleOnInterstitialAdClosed;
	}

	/// <summary>
	/// Random.Range(0, 10) gives 0 to 9, so each of the two music tracks for the time of day has a
	/// 50% chance.
	/// </summary>
	void LoadSound()
	{
		int nRand = Random.Range(0, 10);
		
		if (!DataManager.Instance.m_bNight) {
			if ( nRand < 5 ) {
				m_acBGM = SoundManager.Instance.LoadAudioClip ("Music/bgm_day_01");
			} else {
				m_acBGM = SoundManager.Instance.LoadAudioClip ("Music/bgm_day_02");
			}
		} else if (DataManager.Instance.m_bNight) {
			if ( nRand < 5 ) {
				m_acBGM = SoundManager.Instance.LoadAudioClip ("Music/bgm_night_01");
			} else {
				m_acBGM = SoundManager.Instance.LoadAudioClip ("Music/bgm_night_02");
			}
		}
		
		
		SoundManager.Instance.PlayAudioClipBGM(m_acBGM, 1.0f);
		
		// Draws 0 to 6 play ambience (70%) and pick the clip by that number; 7 to 9 play none.
		nRand = Random.Range(0, 10);
		if ( nRand < 7 ) {
			m_acAmbiance = SoundManager.Instance.LoadAudioClip ("Ambiance/Ambiance_0" + nRand.ToString());
			SoundManager.Instance.PlayAudioClipBGM(m_acAmbiance, 1.0f);
		}
		
		m_acResult[0] = SoundManager.Instance.LoadAudioClip ("Sound/ui/result_success");
		m_acResult[1] = SoundManager.Instance.LoadAudioClip ("Sound/ui/result_fail");
		
		m_acHeartBeat = SoundManager.Instance.LoadAudioClip ("Sound/player/heartbeat");
	}

	/// <summary>
	/// Higher graphics levels keep more effects and allow a higher resolution: level 0 or lower
	/// drops vignette, bloom and SSAO with a 640x360 cap; 1 and 2 drop bloom and SSAO with caps of
	/// 800x480 and 1024x600; 3 drops SSAO with a 1024x600 cap; higher levels keep all effects with
	/// a 1280x720 cap.
	/// </summary>
	void InitGraphicsOption()
	{
		int nWidth = DataManager.Instance.m_Resolution.nWidth;
		int nHeight = DataManager.Instance.m_Resolution.nHeight;
		VignetteAndChromaticAberration objVignet = GetComponent<VignetteAndChromaticAberration>();
		BloomAndFlares objFlare = GetComponent<BloomAndFlares>();	
		ScreenSpaceAmbientOcclusion objSSAO = GetComponent<ScreenSpaceAmbientOcclusion>();
		Light objlight = GameObject.Find ("Directional light").GetComponent<Light>();
		
		if ( (DataManager.Instance.GetAccount().m_nGraphics) <= 0 ) {
			if ( objVignet ) {
				objVignet.enabled = false;
			}
			if ( objFlare ) {
				objFlare.enabled = false;
			}
			if ( objSSAO ) {
				objSSAO.enabled = false;
			}
			// The resolution is only lowered when both dimensions exceed the cap, for example
			// 1920x1080 at level 0 becomes 640x360, and bChangeResolution records that it changed.
			if ( nWidth > 640 && nHeight > 360 ) {
				Screen.SetResolution(640, 360, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;
			}
		} else if ( (DataManager.Instance.GetAccount().m_nGraphics) <= 1 ) {
			if ( objFlare ) {
				objFlare.enabled = false;
			}
			if ( objSSAO ) {
				objSSAO.enabled = false;
			}
			if ( nWidth > 800 && nHeight > 480 ) {
				Screen.SetResolution(800, 480, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;
			}
		} else if ( (DataManager.Instance.GetAccount().m_nGraphics) <= 2 ) {
			if ( objFlare ) {
				objFlare.enabled = false;
			}
			if ( objSSAO ) {
				objSSAO.enabled = false;
			}
			if ( nWidth > 1024 && nHeight > 600 ) {
				Screen.SetResolution(1024, 600, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;
			}
		} else if ( (DataManager.Instance.GetAccount().m_nGraphics) <= 3 ) {
			if ( objSSAO ) {
				objSSAO.enabled = false;
			}
			if ( nWidth > 1024 && nHeight > 600 ) {
				Screen.SetResolution(1024, 600, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;
			}
		} else {
			if ( nWidth > 1280 && nHeight > 720 ) {
				Screen.SetResolution(1280, 720, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;
			}
		}
	}

	/// <summary>
	/// Resets the stage counters in DataManager that other scripts add to during play, hides every
	/// result widget and sets the experience bar to the progress within the current level.
	/// </summary>
	void InitResult()
	{
		m_bResult = false;
		m_bResultPopup = false;
		m_fResultOpenCount = 0;
		m_fResultScore = 0;
		m_fResultExp = 0;
		m_fResultExpGauge = 0;
		m_fResultGold = 0;
		DataManager.Instance.m_nScore = 0;
		DataManager.Instance.m_nExp = 0;
		DataManager.Instance.m_nGold = 0;
		DataManager.Instance.m_nFreeCash = 0;
		DataManager.Instance.m_nKillZombie = 0;
		DataManager.Instance.m_nZombieCount = 0;
		DataManager.Instance.m_nHitZombie = 0;
		DataManager.Instance.m_nFireCount = 0;
		DataManager.Instance.m_nCombo = 0;
		DataManager.Instance.m_nMaxCombo = 0;
		DataManager.Instance.m_fComboFalgCount = 0;
		DataManager.Instance.m_bComboFlag = false;
		DataManager.Instance.m_bResult = false;

		m_fResultStar1Scale = 2.5f;
		m_fResultStar2Scale = 2.5f;
		m_fResultStar3Scale = 2.5f;
		m_nResultStarCount = 0;
		m_fResultTextScale = 2.5f;
			
		m_sprResultText.enabled = false;
		m_sprResultStar1.enabled = false;
		m_sprResultStar2.enabled = false;
		m_sprResultStar3.enabled = false;
		m_sprResultCheck1.enabled = false;
		m_sprResultCheck2.enabled = false;
		m_sprResultCheck3.enabled = false;
		m_sprResultCheck4.enabled = false;

		m_lbResultLv.text = string.Empty;
		m_lbResultExpReward.text = string.Empty;
		m_lbResultGoldReward.text = string.Empty;
		m_lbResultScoreReward.text = string.Empty;
		
		m_sprResultText.transform.localScale = new Vector3(m_fResultTextScale, m_fResultTextScale, 1.0f);
		m_sprResultStar1.transform.localScale = new Vector3(m_fResultStar1Scale, m_fResultStar1Scale, 1.0f);
		m_sprResultStar2.transform.localScale = new Vector3(m_fResultStar2Scale, m_fResultStar2Scale, 1.0f);
		m_sprResultStar3.transform.localScale = new Vector3(m_fResultStar3Scale, m_fResultStar3Scale, 1.0f);

		int nLevel = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
		float nMaxExp = DataManager.Instance.GetAccount().GetMaxExp(nLevel);
		float nCurrentExp = DataManager.Instance.GetAccount().GetPlayer().GetExp();
		m_nStartExp = DataManager.Instance.GetAccount().GetPlayer().GetExp();
		// Level 1 fills by exp/max; higher levels fill by progress since the previous level's cap,
		// for example previous cap 100, cap 250 and exp 175 give (175-100)/(250-100) = 0.5; the
		// top level shows a full bar.
		if ( nLevel <= 1 ) {
			m_sprResultExp.fillAmount = nCurrentExp / nMaxExp;
		} else if ( nLevel < Character.MAX_LEVEL ) {
			float nPreMaxExp = DataManager.Instance.GetAccount().GetMaxExp(nLevel - 1);
			m_sprResultExp.fillAmount = (nCurrentExp - nPreMaxExp) / (nMaxExp - nPreMaxExp);
		} else {
			m_sprResultExp.fillAmount = 1.0f;
		}
		
		
		m_objResultPopup.SetActive(false);
	}

	/// <summary>
	/// Story mode sets the countdown, clock start and clock speed for day or night; unlimited mode
	/// counts up from 0 and keeps the default rate of 1.
	/// </summary>
	void InitStageTimer()
	{
		m_fTimeSecPoint = 0;
		
		if ( DataManager.Instance.m_nGameMode == GameMode.STORY ) {
			if ( !DataManager.Instance.m_bNight ) {
				m_fTimerRate = 2.0f;
				m_fTimerPlayCount = 120 * 8;
				m_fTimerPlayTimer = 60 * 10;
				m_fPlayTimer = 480;
				m_sprNight.enabled = false;
				m_sprDayOverBG.enabled = false;
			} else if (DataManager.Instance.m_bNight) {
				m_fTimerRate = 1.0f;
				m_fTimerPlayCount = 5 * 60;
				m_fTimerPlayTimer = 2 * 60;
				m_fPlayTimer = 300.0f;
				m_sprNight.enabled = true;
				m_sprDayOverBG.enabled = true;
			}
		} else if ( DataManager.Instance.m_nGameMode == GameMode.UNLIMIT ) {
			m_fTimerPlayCount = 0;
			m_fPlayTimer = 0;
		}
	}
	
	/// <summary>
	/// Hides the transient HUD parts and the pause menu so they are shown only by their own
	/// triggers.
	/// </summary>
	void InitPlayUI()
	{
		m_lbInstanceMessage.enabled = false;
		m_fInstanceMessageTime = 0.0f;

		m_sprComboText.enabled = false;
		m_sprComboCount10.enabled = false;
		m_sprComboCount1.enabled = false;
	
		m_objPauseMenu.SetActive(false);
        m_bPauseEnable = false;

		InitMessageBox();
	}

	void InitMessageBox()
	{
		m_objMessageBox.SetActive(false);
		m_ibMessageNo.gameObject.SetActive(false);
		m_ibMessageYes.gameObject.SetActive(false);
		m_ibMessageOK.gameObject.SetActive(false);
		m_lbMessage.enabled = false;
	}

	/// <summary>
	/// Shows a combo of up to two digits as sprites, for example 47 uses "text_combo_4" and
	/// "text_combo_7"; values of 100 or more show 99.
	/// </summary>
	void SetCombo(int nCombo, float fAlpha, bool bEnable = true)
	{
		if ( nCombo >= 100 ) {
			nCombo = 99;
		}
		
		m_sprComboText.enabled = bEnable;
		m_sprComboCount10.enabled = bEnable;
		m_sprComboCount1.enabled = bEnable;
		
		m_sprComboText.color = new Color(255, 255, 255, fAlpha);
		m_sprComboCount10.color = new Color(255, 255, 255, fAlpha);
		m_sprComboCount1.color = new Color(255, 255, 255, fAlpha);
		
		int nNum10 = nCombo / 10;
		int nNum1 = nCombo - (nNum10 * 10);
		m_sprComboCount10.spriteName = "text_combo_" + nNum10.ToString();
		m_sprComboCount1.spriteName = "text_combo_" + nNum1.ToString();
	}

	/// <summary>
	/// Ends the stage once. Surviving day 25 or later credits the rewards, advances progress, saves
	/// and loads the ending scene at once; any other end computes stars for the popup that
	/// UpdateResult animates.
	/// </summary>
	void SetResult(bool bEnable)
	{
		if ( m_bResult == true ) {
			return;
		}

		float nStarCount = 0;
		m_bResult = bEnable;
		DataManager.Instance.m_bResult = bEnable; 

		// DataManager.m_nDay is the stage being played; the rewards are added here directly
		// because the popup and OnPressResultPopup are skipped on this path.
		if ( DataManager.Instance.m_nDay >= 25 && m_objPlayer.GetComponent<PlayerControl>().GetHP() > 0) {
			DataManager.Instance.GetAccount().AddGold(DataManager.Instance.m_nGold);
			DataManager.Instance.GetAccount().AddFreeCash(DataManager.Instance.m_nFreeCash);

			string strURL = "http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0&money=" + DataManager.Instance.m_nGold;
			PHP.Instance.SendPacket(strURL, true);

			strURL = "http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=2&money=" + DataManager.Instance.m_nFreeCash;
			PHP.Instance.SendPacket(strURL, true);

			// Story모드 재화 다먹고
			// 스테이지 갱신
			if ( !DataManager.Instance.m_bNight) {
				// Progress grows by one only when the played stage is beyond the saved one, for
				// example saved day 7 and played day 8 gives 8, while replaying day 5 leaves it at
				// 7.
				if ( DataManager.Instance.m_nDay > DataManager.Instance.GetAccount().m_nDay ) {
					DataManager.Instance.GetAccount().m_nDay += 1;
				}
				strURL = "http://game-server.example/l4dfps/updateStage.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0&stage=" + DataManager.Instance.GetAccount().m_nDay;
				PHP.Instance.SendPacket(strURL, true);
			} else if ( DataManager.Instance.m_bNight ) {
				if ( DataManager.Instance.m_nDay > DataManager.Instance.GetAccount().m_nNight ) {
					DataManager.Instance.GetAccount().m_nNight += 1;
				}
				strURL = "http://game-server.example/l4dfps/updateStage.php?id=" + DataManager.Instance.GetIdentifier() + "&type=1&stage=" + DataManager.Instance.GetAccount().m_nNight;
				PHP.Instance.SendPacket(strURL, true);
			}

			DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
			DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
			Application.LoadLevel("Ending_Airport");
			return;
		}

		// Stored value is not read elsewhere in this class; the bar animation works from
		// m_fResultExp.
		m_fResultExpGauge = DataManager.Instance.m_nExp;
		if ( !m_bPlayerDead ) {
			m_objPlayer.SendMessage("AnimationPlay2L", "Idle");
		}		

		// A stage with no shots counts as one shot so the hit rate below does not divide by zero.
		if ( DataManager.Instance.m_nFireCount <= 0 ) {
			DataManager.Instance.m_nFireCount = 1;
		}
		
		float nHitRate = (float)DataManager.Instance.m_nHitZombie / DataManager.Instance.m_nFireCount;
		float nKillRate = (float)DataManager.Instance.m_nKillZombie / DataManager.Instance.m_nZombieCount;
		m_lbHitRate.text = "Hit Rate : " + ((int)(nHitRate*100)).ToString() + "%";
		m_lbZombieKill.text = "Zombies Kills : " + DataManager.Instance.m_nKillZombie.ToString();
		m_lbCombo.text = "Max Combo : " + DataManager.Instance.m_nMaxCombo.ToString();

		// Stars add up from parts: 0.5 for never dropping below 0.3 HP, up to 1 each for hit rate
		// and kill rate, up to 1 for max combo and 0.5 for surviving. For example hit 72% gives 1,
		// kills 45% gives 0.5, combo 55 gives 0.5, and surviving without a critical adds 1 in
		// total, so 3.0 becomes 3 stars.
		if ( !m_bCritical ) {		
			nStarCount += 0.5f;
			m_sprResultCheck3.enabled = true;
		}

		if ( nHitRate >= 0.7f ) {
			nStarCount += 1.0f;
			m_sprResultCheck2.enabled = true;
		} else if ( nHitRate >= 0.5f ) {
			nStarCount += 0.5f;
		}

		if ( nKillRate >= 0.6f ) {
			nStarCount += 1.0f;
			m_sprResultCheck4.enabled = true;
		} else if ( nKillRate >= 0.4f ) {
			nStarCount += 0.5f;
		}

		if ( DataManager.Instance.m_nMaxCombo >= 70 ) {
			nStarCount += 1.0f;
		} else if ( DataManager.Instance.m_nMaxCombo >= 50 ) {
			nStarCount += 0.5f;
		} else if ( DataManager.Instance.m_nMaxCombo >= 30 ) {
			nStarCount += 0.3f;
		}

		// A dead player gets 0 stars whatever the other parts add up to, and the popup is tinted
		// red.
		if ( m_objPlayer.GetComponent<PlayerControl>().GetHP() > 0 ) {
			nStarCount += 0.5f;
			m_nResultStarCount = (int)nStarCount;
			m_sprResultCheck1.enabled = true;
		} else {
			m_nResultStarCount = 0;
		}

		if ( m_nResultStarCount <= 0 ) {
			m_sprResultPopup.color = new Color(128, 0, 0);
		}
	}

	/// <summary>
	/// For each of the three equipped items: shows its icon, enables the button for consume and
	/// grenade items, notes a stamina item, then uses up one from its stack. The slot keeps the
	/// item ID for this stage even when the stack runs out, and the account is saved after every
	/// filled slot.
	/// </summary>
	void SetEquipItem()
	{	
		for ( int i=0; i<3; i++ ) {
			m_ibItemSlot[i].isEnabled = false;
			m_sprItemSlotIcon[i].enabled = false;
			m_bItemTypeConsume[i] = false;
			m_nItemSlot[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nID;
			
			if ( m_nItemSlot[i] <= 0 ) {
				continue;
			}
			
			m_sprItemSlotIcon[i].enabled = true;
			m_sprItemSlotIcon[i].spriteName = DataManager.Instance.GetItemData().GetPicture(m_nItemSlot[i]);
			if ( DataManager.Instance.GetItemData().GetType(m_nItemSlot[i]) == ITEM_TYPE.e_CONSUME ) {
				m_bItemTypeConsume[i] = true;
				m_ibItemSlot[i].isEnabled = true;
			} else if ( DataManager.Instance.GetItemData().GetType(m_nItemSlot[i]) == ITEM_TYPE.e_GRENADE ) {
				m_bItemTypeConsume[i] = true;
				m_ibItemSlot[i].isEnabled = true;
			}

			if ( DataManager.Instance.GetItemData().GetType(m_nItemSlot[i]) == ITEM_TYPE.e_STAMINA ) {
				m_bHaveStaminaItem = true;
			}

			DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nStack -= 1;
			// At a stack of 0 the item is unequipped and every inventory entry with the same ID is
			// cleared.
			if ( DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nStack <= 0 ) {
				DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nID = 0;
				for ( int j=0; j<Character.MAX_INVENTORY_ITEMS; j++ ) {
					if ( m_nItemSlot[i] == DataManager.Instance.GetAccount().m_InventoryItems[j].nID ) {
						DataManager.Instance.GetAccount().m_InventoryItems[j].nID = 0;
						DataManager.Instance.GetAccount().m_InventoryItems[j].nStack = 0;
						DataManager.Instance.GetAccount().m_InventoryItems[j].nChar = 0;
						DataManager.Instance.GetAccount().m_InventoryItems[j].nEquipedSlot = 0;
						DataManager.Instance.GetAccount().m_InventoryItems[j].bNew = false;
					}
				}
			}
	
			DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
			DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
		}
	}

	/// <summary>
	/// Handles a picked-up item. A magazine item adds bullets-per-magazine times its gauge to the
	/// reserve of all three weapons, for example gauge 2 on a 30-round weapon adds 60, and returns
	/// true. Other items go into the first empty slot; a type other than consume or grenade returns
	/// false at that slot, and false is also returned when all slots are full.
	/// </summary>
	public bool SetEquipDropItem(int nItemID)
	{
		ITEM_TYPE eType = DataManager.Instance.GetItemData().GetType(nItemID);

		if ( eType == ITEM_TYPE.e_MAGAZINE ) {
			int nAddMagazine = DataManager.Instance.GetItemData().GetGauge(nItemID);
			for ( int i=0; i<3; i++ ) {
				m_nLeftBullet[i] += m_stWeapon[i].nBullet * nAddMagazine;
			}
			return true;
		}
		
		for ( int i=0; i<3; i++) {
			if ( m_nItemSlot[i] > 0 ) {
				continue;
			} else {
				if ( eType != ITEM_TYPE.e_CONSUME && eType != ITEM_TYPE.e_GRENADE ) {
					return false;
				}
				if ( eType == ITEM_TYPE.e_CONSUME ) {
					m_nItemSlot[i] = nItemID;
					m_bItemTypeConsume[i] = true;
					m_ibItemSlot[i].isEnabled = true;
					m_sprItemSlotIcon[i].enabled = true;
					m_sprItemSlotIcon[i].spriteName = DataManager.Instance.GetItemData().GetPicture(nItemID);
					return true;
				} else if ( eType == ITEM_TYPE.e_GRENADE ) {
					m_nItemSlot[i] = nItemID;
					m_bItemTypeConsume[i] = true;
					m_ibItemSlot[i].isEnabled = true;
					m_sprItemSlotIcon[i].enabled = true;
					m_sprItemSlotIcon[i].spriteName = DataManager.Instance.GetItemData().GetPicture(nItemID);
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Refills all three weapons: the reserve becomes magazines times bullets per magazine, for
	/// example 5 and 30 give 150 reserve, and a full magazine is loaded on top of that.
	/// </summary>
	public void SetAmmoBox()
	{
		for ( int i=0; i<3; i++ ) {
			m_stWeapon[i].nCurrMagazine = m_stWeapon[i].nMagazine + DataManager.Instance.GetAccount().GetPlayer().GetAddMagazine(i);
			m_stWeapon[i].nCurrBullet = m_stWeapon[i].nBullet;
			m_nLeftBullet[i] = m_stWeapon[i].nCurrBullet * m_stWeapon[i].nCurrMagazine;
		}
	}

	void SetPunch()
	{
		m_bPunch = false;
		m_fPunchTime = 0;
	}

	/// <summary>
	/// Builds each slot's stats from the weapon table, the weapon level, equipped bonus items and
	/// the selected character.
	/// </summary>
	void SetEquipWeapon()
	{
		int nAddMagazine = 0;
		
		int[] nItemIDSlot = new int[3]; 
		for ( int i=0; i<3; i++ ) {
			nItemIDSlot[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nID;
		}
		
		// Each of these three item IDs adds its gauge to the magazine count once, however many
		// slots hold it, and the sum applies to all three weapons.
		if ( nItemIDSlot[0] == 1201 || nItemIDSlot[1] == 1201 || nItemIDSlot[2] == 1201 ) {
			nAddMagazine += DataManager.Instance.GetItemData().GetGauge(1201);
		}
		if ( nItemIDSlot[0] == 1202 || nItemIDSlot[1] == 1202 || nItemIDSlot[2] == 1202 ) {
			nAddMagazine += DataManager.Instance.GetItemData().GetGauge(1202);
		}
		if ( nItemIDSlot[0] == 1203 || nItemIDSlot[1] == 1203 || nItemIDSlot[2] == 1203 ) {
			nAddMagazine += DataManager.Instance.GetItemData().GetGauge(1203);
		}


		for ( int i=0; i<3; i++ ) {
			int nID = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nID;
			int nLevel = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nLevel;
			float fDurability = 1.0f;
			float fCharacter = 1.0f;
			WEAPON_TYPE eType = DataManager.Instance.GetWeaponData().GetType(nID);

			// A matching bonus item scales damage by (100 + gauge) / 100, for example gauge 10
			// gives 1.1, and the character assigned to that weapon class gets 1.05 more.
			if ( eType == WEAPON_TYPE.e_AK47 ) {
				if ( nItemIDSlot[0] == 1001 || nItemIDSlot[1] == 1001 || nItemIDSlot[2] == 1001 ) {
					fDurability = ((100 + DataManager.Instance.GetItemData().GetGauge(1001)) * 0.01f);
				}
				if ( DataManager.Instance.GetAccount().m_nCharSelectSlot == 0 ) {
					fCharacter = 1.05f;
				}
			} else if ( eType == WEAPON_TYPE.e_M4 ) {

				if ( nItemIDSlot[0] == 1002 || nItemIDSlot[1] == 1002 || nItemIDSlot[2] == 1002 ) {
					fDurability = ((100 + DataManager.Instance.GetItemData().GetGauge(1002)) * 0.01f);
				}
				if ( DataManager.Instance.GetAccount().m_nCharSelectSlot == 0 ) {
					fCharacter = 1.05f;
				}
			} else if ( eType == WEAPON_TYPE.e_UZI ) {
				if ( nItemIDSlot[0] == 1003 || nItemIDSlot[1] == 1003 || nItemIDSlot[2] == 1003 ) {
					fDurability = ((100 + DataManager.Instance.GetItemData().GetGauge(1003)) * 0.01f);
				}
				if ( DataManager.Instance.GetAccount().m_nCharSelectSlot == 1 ) {
					fCharacter = 1.05f;
				}
			} else if ( eType == WEAPON_TYPE.e_SHOTGUN ) {
				if ( nItemIDSlot[0] == 1004 || nItemIDSlot[1] == 1004 || nItemIDSlot[2] == 1004 ) {
					fDurability = ((100 + DataManager.Instance.GetItemData().GetGauge(1004)) * 0.01f);
				}
				if ( DataManager.Instance.GetAccount().m_nCharSelectSlot == 3 ) {
					fCharacter = 1.05f;
				}
			} else if ( eType == WEAPON_TYPE.e_RIPLE || eType == WEAPON_TYPE.e_SNIPER ) {
				if ( nItemIDSlot[0] == 1005 || nItemIDSlot[1] == 1005 || nItemIDSlot[2] == 1005 ) {
					fDurability = ((100 + DataManager.Instance.GetItemData().GetGauge(1005)) * 0.01f);
				}
				if ( DataManager.Instance.GetAccount().m_nCharSelectSlot == 2 ) {
					fCharacter = 1.05f;
				}
			}

			m_stWeapon[i].nID = nID;
			m_stWeapon[i].nLevel = nLevel;
			m_stWeapon[i].strName = DataManager.Instance.GetWeaponData().GetName(nID);
			m_stWeapon[i].strPicture = DataManager.Instance.GetWeaponData().GetPicture(nID);
			m_stWeapon[i].nDurability = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nDurability;
			// Level scaling from level 1: bullets +10% per level, reload and refire time -5%,
			// damage +5%, accuracy +1, critical +0.5. For example base damage 40 at level 3 with
			// no bonuses gives 40 x 0.9 x 1.1 = 39.6, truncated to 39, and 30 bullets become 36.
			m_stWeapon[i].nBullet = (int)((float)DataManager.Instance.GetWeaponData().GetBullet(nID) * (1.0f + ((float)(nLevel - 1) * 0.1f)));
			m_stWeapon[i].nMagazine = DataManager.Instance.GetWeaponData().GetMagazine(nID) + nAddMagazine;
			m_stWeapon[i].fReload = DataManager.Instance.GetWeaponData().GetReload(nID) * (1.0f - ((float)(nLevel - 1) * 0.05f));
			m_stWeapon[i].fRefire = DataManager.Instance.GetWeaponData().GetRefire(nID) * (1.0f - ((float)(nLevel - 1) * 0.05f));
			m_stWeapon[i].nDamage = (int)((float)DataManager.Instance.GetWeaponData().GetDamage(nID) * fCharacter * fDurability * 0.9f * (1.0f + ((float)(nLevel - 1) * 0.05f)));
			m_stWeapon[i].nAccurate = DataManager.Instance.GetWeaponData().GetAccurate(nID) + (nLevel - 1);
			m_stWeapon[i].fCritical = DataManager.Instance.GetWeaponData().GetCritical(nID) + ((float)(nLevel-1) * 0.5f);
			m_stWeapon[i].nDamageRange = DataManager.Instance.GetWeaponData().GetDamageRange(nID);
			m_stWeapon[i].eType = eType;
		}
	}

	/// <summary>
	/// Copies the slot's stats into the live firing fields and cancels any reload or refire wait in
	/// progress, so switching weapon mid-reload drops that reload.
	/// </summary>
	void SetWeapon(int nSlot, bool bWeaponView = true, bool bFirstLoad = false)
	{
		m_fReFire = m_stWeapon[nSlot].fRefire;
		m_fReFireTime = 0;
		m_bReFire = true;
		
		m_fReload = m_stWeapon[nSlot].fReload;
		m_fReloadTime = 0;
		m_bReload = false;
		m_lbReload.enabled = m_bReload;
		m_sprReload.enabled = m_bReload;
		
		m_nAccurate = m_stWeapon[nSlot].nAccurate;
		m_fCritical = m_stWeapon[nSlot].fCritical;
		
		m_eWeaponType = m_stWeapon[nSlot].eType;
		
		m_sprGunPic.spriteName = "Gun_" + m_stWeapon[nSlot].strPicture;

		// The fire point is moved per character (character 2 down 0.2, characters 3 and 4 up 0.4)
		// on top of the per-weapon offset, and every non-pistol weapon is turned 1.5 degrees to
		// the left.
		int nSelectCharID = DataManager.Instance.GetAccount().m_nCharSelectSlot + 1;
		Vector3 vecCharPos = new Vector3(0.0f, 0.0f, 0.0f);

		if ( nSelectCharID == 1 ) {
			vecCharPos = new Vector3(0.0f, 0.0f, 0.0f);
		} else if ( nSelectCharID == 2 ) {
			vecCharPos = new Vector3(0.0f, -0.2f, 0.0f);
		} else if ( nSelectCharID == 3 ) {
			vecCharPos = new Vector3(0.0f, 0.4f, 0.0f);
		} else if ( nSelectCharID == 4 ) {
			vecCharPos = new Vector3(0.0f, 0.4f, 0.0f);
		}

		if ( m_eWeaponType == WEAPON_TYPE.e_PISTOL ) {
			m_objGunfirePosition.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		} else if ( m_eWeaponType != WEAPON_TYPE.e_PISTOL ) {
			m_objGunfirePosition.transform.localRotation = Quaternion.Euler(0.0f, -1.5f, 0.0f);
		}
		
		if ( m_eWeaponType == WEAPON_TYPE.e_PISTOL ) {
			m_objGunfirePosition.localPosition = m_FirePosition.PistolPos + vecCharPos;
		} else if ( m_eWeaponType == WEAPON_TYPE.e_SHOTGUN ) {
			m_objGunfirePosition.localPosition = m_FirePosition.ShotgunPos + vecCharPos;
		} else if ( m_eWeaponType == WEAPON_TYPE.e_M4 ) {
			m_objGunfirePosition.localPosition = m_FirePosition.M4Pos + vecCharPos;
		} else if ( m_eWeaponType == WEAPON_TYPE.e_AK47 ) {
			m_objGunfirePosition.localPosition = m_FirePosition.AK47Pos + vecCharPos;
		} else if ( m_eWeaponType == WEAPON_TYPE.e_UZI ) {
			m_objGunfirePosition.localPosition = m_FirePosition.UZIPos + vecCharPos;
		} else if ( m_eWeaponType == WEAPON_TYPE.e_RIPLE ) {
			m_objGunfirePosition.localPosition = m_FirePosition.RiflePos + vecCharPos;
		} else if ( m_eWeaponType == WEAPON_TYPE.e_SNIPER ) {
			m_objGunfirePosition.localPosition = m_FirePosition.SniperPos + vecCharPos;
		}

		// On a normal switch PlayerControl changes the shown weapon; the first load instead fills
		// all three magazines, the same way SetAmmoBox does.
		if ( !bFirstLoad ) {
			m_objPlayer.GetComponent<PlayerControl>().SetWeapon(m_eWeaponType, bWeaponView);
		} else {
			for ( int i=0; i<3; i++ ) {
				m_stWeapon[i].nCurrMagazine = m_stWeapon[i].nMagazine + DataManager.Instance.GetAccount().GetPlayer().GetAddMagazine(i);
				m_stWeapon[i].nCurrBullet = m_stWeapon[i].nBullet;
				m_nLeftBullet[i] = m_stWeapon[i].nCurrBullet * m_stWeapon[i].nCurrMagazine;
			}
		}
	}

	/// <summary>
	/// Rolls the damage of one shot: a random percentage from Random.Range(0, nDamageRange) is
	/// added or subtracted with equal chance, then a roll of 0 to 99 below the critical value
	/// doubles it. For example base 40 and a roll of 10 give 44 or 36, and 88 or 72 on a critical.
	/// The result is only stored through SetAttack; no damage is applied here.
	/// </summary>
	void SetPlayerToMonsterDamage(int nWeaponSlot)
	{
		float fDamage = 0;
		float fBaseDamage = m_stWeapon[nWeaponSlot].nDamage;
        float nRange = Random.Range(0, m_stWeapon[nWeaponSlot].nDamageRange);
		
		if ( Random.Range(0, 2) == 0 ) {
			fDamage = fBaseDamage + (fBaseDamage * nRange / 100);
		} else {
			fDamage = fBaseDamage - (fBaseDamage * nRange / 100);
		}
		
		int nCritical = Random.Range(0, 100);
		if ( nCritical < m_fCritical ) {
			fDamage *= 2;
		}
		
		DataManager.Instance.GetAccount().GetPlayer().SetAttack((int)fDamage);
	}

	/// <summary>
	/// Spawns one zombie 24 units from the player along a random one of its four axes, or nothing
	/// when a collider lies within 24 units that way. A roll of 98 or 99 gives a tank (2%), 95 to
	/// 97 a boomer (3%), and the rest one of 7 body types in one of 3 colours.
	/// </summary>
	public void SpawnMonster()
	{
		string strName = string.Empty;
		string strColor = string.Empty;
		
		int nRand = Random.Range(0, 7);
		int nColor = Random.Range(0, 3);
		
		if ( nRand == 0 ) {
			strName =  "SimpleZombies_01";
		} else if ( nRand == 1 ) {
			strName =  "SimpleZombies_02";
		} else if ( nRand == 2 ) {
			strName =  "SimpleZombies_03";
		} else if ( nRand == 3 ) {
			strName =  "SimpleZombies_Punk";
		} else if ( nRand == 4 ) {
			strName =  "SimpleZombies_BusinessMan";
		} else if ( nRand == 5 ) {
			strName =  "SimpleZombies_Sherif";
		} else if ( nRand == 6 ) {
			strName =  "SimpleZombies_Police";
		}
		
		if ( nColor == 0 ) {
			strColor = "_Blue";
		} else if ( nColor == 1 ) {
			strColor = "_Green";
		} else if ( nColor == 2 ) {
			strColor = "_Grey";
		}
		
		Vector3 vecSpawnDir = m_objPlayer.transform.position;
		int nSpawnPos = Random.Range(0, 4);
		if ( nSpawnPos == 0 ) {
			vecSpawnDir = m_objPlayer.transform.forward;
		} else if ( nSpawnPos == 1 ) {
			vecSpawnDir = -m_objPlayer.transform.forward;
		} else if ( nSpawnPos == 2 ) {
			vecSpawnDir = m_objPlayer.transform.right;
		} else if ( nSpawnPos == 3 ) {
			vecSpawnDir = -m_objPlayer.transform.right;
		}
		
		if ( !Physics.Raycast(m_objPlayer.transform.position, vecSpawnDir, 24) ) {
			int nSpawnType = Random.Range(0, 100);
			GameObject objMonster;
			
			if ( nSpawnType >= 98 ) {
				objMonster = Instantiate(Resources.Load("Monster/SimpleZombies_Tank"))as GameObject;
			} else if ( nSpawnType >= 95 ) {
				objMonster = Instantiate(Resources.Load("Monster/SimpleZombies_Boomer"))as GameObject;	
			} else {
				objMonster = Instantiate(Resources.Load("Monster/" + strName + strColor))as GameObject;
			} 
			
			objMonster.transform.position = m_objPlayer.transform.position + vecSpawnDir * 24;
			// Story zombies get the day-over and night events when active; other modes scale the
			// zombie by the seconds elapsed in unlimited mode.
			if ( DataManager.Instance.m_nGameMode == GameMode.STORY ) {
				if ( m_bDayOver ) {
					objMonster.GetComponent<ZombieManager>().SetDayOverEvent(true);
				}
				if ( DataManager.Instance.m_bNight ) {
					objMonster.GetComponent<ZombieManager>().SetNightEvent(true);
				}
			} else {
				objMonster.GetComponent<ZombieManager>().SetInfinityZombieStat(m_fAutoSpawnUnlimitCount);
			}

			if ( DataManager.Instance.m_bVehicleAlarmEvent ) {
				objMonster.GetComponent<ZombieManager>().SetAlarmEvent(true);
			}
		}
	}

	/// <summary>
	/// Makes nCount spawn attempts, each at a random distance from 5 to fDistance along a random
	/// player axis; blocked attempts are skipped, so fewer than nCount may appear. This path spawns
	/// only ordinary body types and does not set the alarm event.
	/// </summary>
	public void SpawnNormalZombies(int nCount, float fDistance)
	{
		for ( int i=0; i<nCount; i++ ) {
			string strName = string.Empty;
			string strColor = string.Empty;
			
			int nRand = Random.Range(0, 7);
			int nColor = Random.Range(0, 3);
			
			if ( nRand == 0 ) {
				strName =  "SimpleZombies_01";
			} else if ( nRand == 1 ) {
				strName =  "SimpleZombies_02";
			} else if ( nRand == 2 ) {
				strName =  "SimpleZombies_03";
			} else if ( nRand == 3 ) {
				strName =  "SimpleZombies_Punk";
			} else if ( nRand == 4 ) {
				strName =  "SimpleZombies_BusinessMan";
			} else if ( nRand == 5 ) {
				strName =  "SimpleZombies_Sherif";
			} else if ( nRand == 6 ) {
				strName =  "SimpleZombies_Police";
			}
			
			if ( nColor == 0 ) {
				strColor = "_Blue";
			} else if ( nColor == 1 ) {
				strColor = "_Green";
			} else if ( nColor == 2 ) {
				strColor = "_Grey";
			}
			
			Vector3 vecSpawnDir = m_objPlayer.transform.position;
			int nSpawnPos = Random.Range(0, 4);
			if ( nSpawnPos == 0 ) {
				vecSpawnDir = m_objPlayer.transform.forward;
			} else if ( nSpawnPos == 1 ) {
				vecSpawnDir = -m_objPlayer.transform.forward;
			} else if ( nSpawnPos == 2 ) {
				vecSpawnDir = m_objPlayer.transform.right;
			} else if ( nSpawnPos == 3 ) {
				vecSpawnDir = -m_objPlayer.transform.right;
			}

			float nRange = Random.Range(5, fDistance);
			
			if ( !Physics.Raycast(m_objPlayer.transform.position, vecSpawnDir, nRange) ) {
				int nSpawnType = Random.Range(0, 100);			
				GameObject objMonster = Instantiate(Resources.Load("Monster/" + strName + strColor))as GameObject;
				objMonster.transform.position = m_objPlayer.transform.position + vecSpawnDir * nRange;
				if ( DataManager.Instance.m_nGameMode == GameMode.STORY ) {
					if ( m_bDayOver ) {
						objMonster.GetComponent<ZombieManager>().SetDayOverEvent(true);
					}
					if ( DataManager.Instance.m_bNight ) {
						objMonster.GetComponent<ZombieManager>().SetNightEvent(true);
					}
				} else {
					objMonster.GetComponent<ZombieManager>().SetInfinityZombieStat(m_fAutoSpawnUnlimitCount);
				}
			}
		}
	}

	/// <summary>
	/// The death check comes first so SetResult has set m_bResult before the other methods run this
	/// frame.
	/// </summary>
	void Update ()
	{
		// 총 캐릭터 사망 체크
		m_bPlayerDead = m_objPlayer.GetComponent<PlayerControl>().IsDead();
		if ( m_bPlayerDead ) {
			SetResult(true);
		}

		// 펀치 카메라 Z위치 저장
		if ( !m_bPunchCameraInit && transform.root.tag == "Player" ) {
			m_fPunchCameraPosZ = Camera.main.transform.localPosition.z;
			m_bPunchCameraInit = true;
		}


		// UpdateFire runs before UpdateAction so a refire wait or reload that finishes this frame
		// lets the same frame fire.
		UpdateHP();
		UpdateFire();
		UpdateBullet();
		UpdateAction();
		ControlPlayer();
		ControlCamera();
		
		UpdateSpawnMonster();
		UpdateAutoSpawnMonster();
		UpdateStageTimer();
		UpdateResult();
		UpdateCombo();
		UpdateInstanceMessage();
		UpdateMessageBox();
		UpdateCarAlarmEvent();
		UpdateOption();
		UpdateAim();
		UpdateAdMobReward();
		UpdateAdMobInter();
	}

	/// <summary>
	/// If both toggles are on, the normal control mode wins because it is written second. The
	/// sensitivity is shown times 100, for example 0.35 shows 35.
	/// </summary>
	private void UpdateOption()
	{
		if ( !m_bPauseEnable ) {
			return;
		}

		if ( m_tgEasyControl.value ) {
			DataManager.Instance.GetAccount().m_nController = 0;
		} 
		if ( m_tgNormalControl.value ) {
			DataManager.Instance.GetAccount().m_nController = 1;
		}

		DataManager.Instance.GetAccount().m_fControlSensitive = m_sldSensitive.value;
		int nSensitive = (int)( DataManager.Instance.GetAccount().m_fControlSensitive * 100 );
		if ( DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean ) {
			m_lbSensitive.text = DataManager.Instance.GetTextData().GetComment_kr(1506) + "  ( " + nSensitive.ToString() + " )";
		} else if ( DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean ) {
			m_lbSensitive.text = DataManager.Instance.GetTextData().GetComment(1506) + "  ( " + nSensitive.ToString() + " )";
		}
	}

	void UpdateMessageBox()
	{
		if ( m_eMessagBoxType != MessageBoxType.e_YESNO ) {
			return;
		}

		if ( !m_lbMessage.enabled ) {
			return;
		}

		m_fMessageTime += Time.deltaTime;
		if ( m_fMessageTime > 2.0f ) {
			SetMessageBox(false);
		}
	}
	
	void UpdateInstanceMessage()
	{
		if ( !m_lbInstanceMessage.enabled ) {
			return;
		}
		
		m_fInstanceMessageTime += Time.deltaTime;
		if ( m_fInstanceMessageTime > 5.0f ) {
			m_fInstanceMessageTime = 0;
			m_lbInstanceMessage.enabled = false;
		}
	}

	/// <summary>
	/// Story mode spawns every 1.5 seconds at night, and by day only after day-over, every second.
	/// </summary>
	void UpdateAutoSpawnMonster()
	{
		if ( m_bResult ) { // 결과창 열림
			return;
		}

		if ( DataManager.Instance.m_nGameMode == GameMode.STORY ) {
			if ( DataManager.Instance.m_bNight ) {
				m_fAutoMonsterSpawnCount += Time.deltaTime;
				
				if ( m_fAutoMonsterSpawnCount >= 1.5f ) {
					m_fAutoMonsterSpawnCount = 0;
					SpawnMonster();
				}
			} else {
				if ( m_bDayOver ) {
					m_fAutoMonsterSpawnCount += Time.deltaTime;
					
					if ( m_fAutoMonsterSpawnCount >= 1.0f ) {
						m_fAutoMonsterSpawnCount = 0;
						SpawnMonster();
					}
				}
			}
		} else {
			// Unlimited mode spawns only while DataManager.m_nZombieCount is at least 20 plus one
			// per 10 seconds elapsed, capped at +70. The interval is 2 minus elapsed/150, at least
			// 0.5: 75 seconds in gives 1.5 seconds. The counter keeps growing while below the
			// threshold, so the first spawn after reaching it comes at once.
			m_fAutoMonsterSpawnCount += Time.deltaTime;
			m_fAutoSpawnUnlimitCount += Time.deltaTime;
			int nAddUnlimitZombie = (int)(m_fAutoSpawnUnlimitCount/10);
			if ( nAddUnlimitZombie > 70 ) {
				nAddUnlimitZombie = 70;
			}

			if ( DataManager.Instance.m_nZombieCount < m_nAutoSpawnUnlimitZombie + nAddUnlimitZombie ) {
				return;
			}

			float nAutoSpawnTime = m_fAutoSpawnUnlimitCount/150;
			if ( nAutoSpawnTime > 1.5f ) {
				nAutoSpawnTime = 1.5f;
			}
			
			if ( m_fAutoMonsterSpawnCount >= (2.0f - nAutoSpawnTime) ) {
				m_fAutoMonsterSpawnCount = 0;
				SpawnMonster();
			}
		}
	}
	
	/// <summary>
	/// For up to 3 seconds after a vehicle alarm, zombies spawn on every frame in short windows:
	/// each frame between 0.3 and 0.5 seconds, then with chances of 90%, 80%, 70%, 60% and 50% in
	/// the last 0.1 seconds of each half-second step, so the count depends on the frame rate.
	/// </summary>
	void UpdateCarAlarmEvent()
	{
		if ( m_bResult ) {
			return;
		}

		if ( !DataManager.Instance.m_bVehicleAlarmEvent ) {
			return;
		}
		
		m_fCarAlarmTime += Time.deltaTime;
		if ( m_fCarAlarmTime > 3.0f ) {
			m_fCarAlarmTime = 0;
			DataManager.Instance.m_bVehicleAlarmEvent = false;
		}
		
		if ( m_fCarAlarmTime <= 0.3f ) {
		} else if ( m_fCarAlarmTime <= 0.5f ) {
			SpawnMonster();
		} else if ( m_fCarAlarmTime <= 0.9f ) {
		} else if ( m_fCarAlarmTime <= 1.0f ) {
			if ( Random.Range(0, 10 ) <= 8 ) {
				SpawnMonster();
			}
		} else if ( m_fCarAlarmTime <= 1.4f ) {
		} else if ( m_fCarAlarmTime <= 1.5f ) {
			if ( Random.Range(0, 10 ) <= 7 ) {
				SpawnMonster();
			}
		} else if ( m_fCarAlarmTime <= 1.9f ) {
		} else if ( m_fCarAlarmTime <= 2.0f ) {
			if ( Random.Range(0, 10 ) <= 6 ) {
				SpawnMonster();
			}
		} else if ( m_fCarAlarmTime <= 2.4f ) {
		} else if ( m_fCarAlarmTime <= 2.5f ) {
			if ( Random.Range(0, 10 ) <= 5 ) {
				SpawnMonster();
			}
		} else if ( m_fCarAlarmTime <= 2.9f ) {
		} else if ( m_fCarAlarmTime <= 3.0f ) {
			if ( Random.Range(0, 10 ) <= 4 ) {
				SpawnMonster();
			}
		} else if ( m_fCarAlarmTime <= 3.4f ) {
		} else if ( m_fCarAlarmTime <= 3.5f ) {
			if ( Random.Range(0, 10 ) <= 4 ) {
				SpawnMonster();
			}
		} else if ( m_fCarAlarmTime <= 3.9f ) {
		} else if ( m_fCarAlarmTime <= 4.0f ) {
			if ( Random.Range(0, 10 ) <= 3 ) {
				SpawnMonster();
			}
		} else if ( m_fCarAlarmTime <= 4.4f ) {
		} else if ( m_fCarAlarmTime <= 4.5f ) {
			if ( Random.Range(0, 10 ) <= 3 ) {
				SpawnMonster();
			}
		} else if ( m_fCarAlarmTime <= 4.9f ) {
		} else if ( m_fCarAlarmTime <= 5.0f ) {
			if ( Random.Range(0, 10 ) <= 3 ) {
				SpawnMonster();
			}
		}
	}

	/// <summary>
	/// Timeline after the stage ends: nothing for 2 seconds, then the popup opens with the result
	/// sound, then from 2.2 seconds the counters run up and the stars appear.
	/// </summary>
	void UpdateResult()
	{
		if ( !m_bResult ) {
			return;
		}
		
		m_fResultOpenCount += Time.deltaTime;
		if ( m_fResultOpenCount < 2 ) {
		} else if ( m_fResultOpenCount < 2.2f ) {
			if ( !m_bResultPopup ) {
				SoundManager.Instance.PlayResultSound(!m_bPlayerDead);
				if ( !m_bPlayerDead ) {
					SoundManager.Instance.PlayAudioClip(m_acResult[0], 10.0f, false);
				} else {
					SoundManager.Instance.PlayAudioClip(m_acResult[1], 10.0f, false);
				}
			}
			m_MiniMapCamera.enabled = false;
			m_objResultPopup.SetActive(true);
			m_bResultPopup = true;
		} else if ( m_fResultOpenCount >= 2.2f ) {
			// Each counter grows by 2000 per second, for example a score of 1000 takes 0.5
			// seconds.
			float fCountStep = Time.deltaTime*2000f;
			
			m_fResultScore += fCountStep;
			if ( m_fResultScore >= DataManager.Instance.m_nScore ) {
				m_fResultScore = DataManager.Instance.m_nScore;
			}
			
			m_fResultGold += fCountStep;
			if ( m_fResultGold >= DataManager.Instance.m_nGold ) {
				m_fResultGold = DataManager.Instance.m_nGold;
			}
			
			m_fResultExp += fCountStep;
			if ( m_fResultExp >= DataManager.Instance.m_nExp ) {
				m_fResultExp = DataManager.Instance.m_nExp;
			}

			// Applies the counted experience live; when it reaches the level cap, the experience
			// is clamped to the cap and the level goes up, and the bar and labels show the level
			// read before that increase.
			DataManager.Instance.GetAccount().GetPlayer().SetExp( m_nStartExp + (int)m_fResultExp );
			int nLevel = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
			float nMaxExp = DataManager.Instance.GetAccount().GetMaxExp(nLevel);
			float nCurrentExp = DataManager.Instance.GetAccount().GetPlayer().GetExp();
			if ( nLevel <= 1 ) {
				m_sprResultExp.fillAmount = nCurrentExp / nMaxExp;
			} else if ( nLevel < Character.MAX_LEVEL ) {
				float nPreMaxExp = DataManager.Instance.GetAccount().GetMaxExp(nLevel - 1);
				m_sprResultExp.fillAmount = (nCurrentExp - nPreMaxExp) / (nMaxExp - nPreMaxExp);
			} else {
				m_sprResultExp.fillAmount = 1.0f;
			}
			
			if ( nCurrentExp >= nMaxExp ) {
				DataManager.Instance.GetAccount().GetPlayer().SetExp( (int)nMaxExp );
				DataManager.Instance.GetAccount().GetPlayer().SetLevel(nLevel + 1);
			}
			m_lbLevel.text = "Lv." + nLevel.ToString();
			m_lbResultLv.text = "Lv." + nLevel.ToString();
			m_lbResultExpReward.text = ((int)m_fResultExp).ToString();
			m_lbResultGoldReward.text = ((int)m_fResultGold).ToString();
			m_lbResultScoreReward.text = "StageScore : " + ((int)m_fResultScore).ToString();
			
			// Stars appear only after all three counters reach their totals. With at least one
			// star, star 1 appears; otherwise the result text shows the dead sprite.
			if ( (int)m_fResultScore >= DataManager.Instance.m_nScore && m_fResultGold >= DataManager.Instance.m_nGold &&
			   	 m_fResultExp >= DataManager.Instance.m_nExp ) {
				if ( m_nResultStarCount >= 1 ) {
					if ( !m_sprResultStar1.enabled ) {
						m_sprResultStar1.enabled = true;
					}
				} else {
					if ( !m_sprResultText.enabled ) {
						m_sprResultText.enabled = true;
					}
					m_sprResultText.spriteName = "result_text_dead";
				}

				// Each star shrinks from 2.5 to 1, then shows the next star if the count allows,
				// or else the result text; with 2 stars, star 1 reveals star 2 and star 2 reveals
				// the text.
				if ( m_sprResultStar1.enabled == true ) {
					if ( m_fResultStar1Scale > 1 ) {
						m_fResultStar1Scale -= Time.deltaTime * 5.0f;
						if ( m_fResultStar1Scale <= 1.0f ) {
							m_fResultStar1Scale = 1;
							if ( m_nResultStarCount >= 2 ) {
								if ( !m_sprResultStar2.enabled ) {
									m_sprResultStar2.enabled = true;
								}
							} else {
								if ( !m_sprResultText.enabled ) {
									m_sprResultText.enabled = true;
								}
							}
						}
						m_sprResultStar1.transform.localScale = new Vector3(m_fResultStar1Scale, m_fResultStar1Scale, 1);
					}
				}
				
				if ( m_sprResultStar2.enabled == true ) {
					if ( m_fResultStar2Scale > 1 ) {
						m_fResultStar2Scale -= Time.deltaTime * 5.0f;
						if ( m_fResultStar2Scale <= 1.0f ) {
							m_fResultStar2Scale = 1;
							if ( m_nResultStarCount >= 3 ) {
								if ( !m_sprResultStar3.enabled ) {
									m_sprResultStar3.enabled = true;
								}
							} else {
								if ( !m_sprResultText.enabled ) {
									m_sprResultText.enabled = true;
								}
							}
						}
						m_sprResultStar2.transform.localScale = new Vector3(m_fResultStar2Scale, m_fResultStar2Scale, 1);
					}
				}
				
				if ( m_sprResultStar3.enabled == true ) {
					if ( m_fResultStar3Scale > 1 ) {
						m_fResultStar3Scale -= Time.deltaTime * 5.0f;
						if ( m_fResultStar3Scale <= 1.0f ) {
							m_fResultStar3Scale = 1.0f;
							if ( !m_sprResultText.enabled ) {
								m_sprResultText.enabled = true;
							}
						}
						m_sprResultStar3.transform.localScale = new Vector3(m_fResultStar3Scale, m_fResultStar3Scale, 1);
					}
				}

				if ( m_sprResultText.enabled == true ) {
					if ( m_fResultTextScale > 1.0f ) {
						m_fResultTextScale -= Time.deltaTime * 5.0f;
						if ( m_fResultTextScale < 1.0f ) {
							m_fResultTextScale = 1.0f;
						}
						m_sprResultText.transform.localScale = new Vector3(m_fResultTextScale, m_fResultTextScale, 1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Both mode timers are called, and each returns unless its mode is active.
	/// </summary>
	void UpdateStageTimer()
	{
		if ( m_bResult ) { // 결과창 열림
			return;
		}

		UpdateStoryModeTimer();
		UpdateInfinityModeTimer();
		UpdateTimerUI();
	}

	/// <summary>
	/// Advances the story countdowns. By day the end of the countdown starts day-over; at night it
	/// ends the stage.
	/// </summary>
	void UpdateStoryModeTimer()
	{
		if ( DataManager.Instance.m_nGameMode != GameMode.STORY ) {
			return;
		}
		
		m_fTimerPlayCount -= Time.deltaTime * m_fTimerRate;
		m_fPlayTimer -= Time.deltaTime;
		
		if ( m_fPlayTimer <= 0 ) {
			m_fPlayTimer = 0;
		}
		
		if (!DataManager.Instance.m_bNight) {
			// The clock runs at half the countdown rate by day and 0.8 of it at night, for example
			// 120 + 0.8 x 300 = 360 at the end of the night, shown as 06:00.
			m_fTimerPlayTimer += Time.deltaTime * m_fTimerRate * 0.5f;
		} else if (DataManager.Instance.m_bNight) {
			m_fTimerPlayTimer += Time.deltaTime * m_fTimerRate * 0.8f;
		}
		
		if ( m_fTimerPlayCount <= 0 ) {
			if ( !DataManager.Instance.m_bNight ) {
				// On the first frame past 0 the rate drops to 1 and three zombies spawn. The
				// screen then fades to black over the next 16 seconds (alpha = -count/16), after
				// which 12 more zombies spawn and m_bDayOverBG stops this branch.
				if ( !m_bDayOverBG ) {
					if ( m_bDayOver == false ) {
						m_fTimerRate = 1.0f;
						m_sprDayOverBG.enabled = true;
						m_sprDayOverBG.color = new Color(0 , 0, 0, 0);
						
						for ( int i=0; i<3; i++ ) {
							SpawnMonster();
						}
						SoundManager.Instance.PlayDayOverSound();
					}
					
					m_bDayOver = true;
					
					float fAlpha = (-m_fTimerPlayCount / 16.0f);
					m_sprDayOverBG.color = new Color(0 , 0, 0, fAlpha);
					
					if ( m_fTimerPlayCount < -16.0f ) {
						SoundManager.Instance.PlayDayOverBG();
						m_bDayOverBG = true;
						m_sprDayOverBG.color = new Color(0 , 0, 0, 1);
						
						for ( int i=0; i<12; i++ ) {
							SpawnMonster();
						}
						
						m_fTimerPlayCount = 0;
					}
				}
			} else if ( DataManager.Instance.m_bNight ) {
				SetResult(true);
				m_fTimerPlayCount = 0;
			}
		}

		// By day, the stage ends when PlayerControl reports the exit was reached.
		if ( !DataManager.Instance.m_bNight && m_objPlayer.GetComponent<PlayerControl>().IsCollExit()) {
			SetResult(true);
		}
	}

	void UpdateInfinityModeTimer()
	{
		if ( DataManager.Instance.m_nGameMode != GameMode.UNLIMIT) {
			return;
		}
		
		m_fTimerPlayCount += Time.deltaTime * m_fTimerRate;
		m_fPlayTimer += Time.deltaTime;
		// Whole seconds played are shared through DataManager.m_nPlayTime.
		DataManager.Instance.m_nPlayTime = (int)m_fPlayTimer;
		
		if ( m_fTimerPlayCount <= 0 ) {
			if ( m_bDayOver == false ) {
				m_fTimerRate = 1.0f;
				m_sprDayOverBG.enabled = true;
				m_sprDayOverBG.color = new Color(0 , 0, 0, 0);
				
				for ( int i=0; i<3; i++ ) {
					SpawnMonster();
				}
			}
			
			m_bDayOver = true;
		}
	}
	
	/// <summary>
	/// Splits each value into two decimal digits, for example day 7 gives 0 and 7, and a clock
	/// value of 615 gives 10 and 15; the play timer shows minutes and two-digit seconds, for
	/// example 125.4 gives "2" and "05".
	/// </summary>
	void UpdateTimerUI()
	{
		int nNum10 = DataManager.Instance.m_nDay / 10;
		int nNum1 = DataManager.Instance.m_nDay - (nNum10 * 10);
		m_sprDay10.spriteName = "InGame_Timer_" + nNum10.ToString();
		m_sprDay01.spriteName = "InGame_Timer_" + nNum1.ToString();
		
		int nTimerPlay = (int)(m_fTimerPlayTimer / 60);
		nNum10 = nTimerPlay / 10;
		nNum1 = nTimerPlay - (nNum10 * 10);
		m_sprHour10.spriteName = "InGame_Timer_" + nNum10.ToString();
		m_sprHour01.spriteName = "InGame_Timer_" + nNum1.ToString();
		
		nTimerPlay = (int)(m_fTimerPlayTimer % 60);
		nNum10 = nTimerPlay / 10;
		nNum1 = nTimerPlay - (nNum10 * 10);
		m_sprMin10.spriteName = "InGame_Timer_" + nNum10.ToString();
		m_sprMin01.spriteName = "InGame_Timer_" + nNum1.ToString();
		
		m_fTimeSecPoint += Time.deltaTime;
		if ( m_fTimeSecPoint <= 0.5f ) {
			m_sprSecPoint.enabled = true;
			m_lbPlayTimerPoint.enabled = true;
		} else if ( m_fTimeSecPoint < 1.0f ) {
			m_sprSecPoint.enabled = false;
			m_lbPlayTimerPoint.enabled = false;
		} else if ( m_fTimeSecPoint >= 1.0f ) {
			m_fTimeSecPoint = 0;
		}
			
		int nPlayMin = (int)(m_fPlayTimer / 60);
		int nPlaySec = (int)(m_fPlayTimer % 60);
		m_lbPlayTimerMin.text = nPlayMin.ToString();
		m_lbPlayTimerSec.text = nPlaySec.ToString("D2");
	}

	/// <summary>
	/// A magazine count above 1000 shows a fixed label with tighter spacing instead of the reserve
	/// count.
	/// </summary>
	void UpdateBullet()
	{
		m_fUpdateBullet += Time.deltaTime;
		if ( m_fUpdateBullet >= 0.1f ) {
			m_fUpdateBullet = 0;
			if ( m_stWeapon[m_nWeaponSelectSlot].nCurrMagazine > 1000 ) {
				m_lbMagazine.text = "B    :    OO";
				m_lbMagazine.spacingX = -4;
			} else {
				m_lbMagazine.text = "B:" + m_nLeftBullet[m_nWeaponSelectSlot].ToString();
				m_lbMagazine.spacingX = 0;
			}
			m_lbBullet.text = m_stWeapon[m_nWeaponSelectSlot].nCurrBullet.ToString() + "/" + m_stWeapon[m_nWeaponSelectSlot].nBullet.ToString();
		}
	}

	/// <summary>
	/// At HP 0.1 or below the overlay pulses 0 to 1 to 0 once per second each way, with the
	/// heart-beat sound at both ends; below 0.3 it pulses between 0 and 0.5 at half speed, with the
	/// sound only at the peak.
	/// </summary>
	void UpdateHP()
	{
		if ( !m_objPlayer ) {
			return;
		}

		m_sldHPBar.value = m_objPlayer.GetComponent<PlayerControl>().GetHP();
		m_sldEnduranceBar.value = m_objPlayer.GetComponent<PlayerControl>().GetEndurance();

		if ( m_sldHPBar.value <= 0.1f ) {		
			m_bCritical = true;

			if ( !m_sprHeartBeat.enabled ) {
				m_sprHeartBeat.enabled = true;
			}

			if ( m_sprHeartBeat.enabled ) {
				if ( !m_bHeartBeat ) {
					m_fHeartBeatTime += Time.deltaTime;
					if ( m_fHeartBeatTime >= 1.0f ) {
						m_fHeartBeatTime = 1.0f;
						m_bHeartBeat = true;
						SoundManager.Instance.PlayAudioClip(m_acHeartBeat, 10, false);
					}
				}
				if ( m_bHeartBeat ) {
					m_fHeartBeatTime -= Time.deltaTime;
					if ( m_fHeartBeatTime <= 0.0f ) {
						m_fHeartBeatTime = 0;
						m_bHeartBeat = false;
						SoundManager.Instance.PlayAudioClip(m_acHeartBeat, 10, false);
					}
				}
				m_sprHeartBeat.alpha = m_fHeartBeatTime;
			}
		} else if ( m_sldHPBar.value < 0.3f ) {
			m_bCritical = true;

			if ( !m_sprHeartBeat.enabled ) {
				m_sprHeartBeat.enabled = true;
			}
			
			if ( m_sprHeartBeat.enabled ) {
				if ( !m_bHeartBeat ) {
					m_fHeartBeatTime += Time.deltaTime/2;
					if ( m_fHeartBeatTime >= 0.5f ) {
						m_fHeartBeatTime = 0.5f;
						m_bHeartBeat = true;
						SoundManager.Instance.PlayAudioClip(m_acHeartBeat, false);
					}
				}
				if ( m_bHeartBeat ) {
					m_fHeartBeatTime -= Time.deltaTime/2;
					if ( m_fHeartBeatTime <= 0.0f ) {
						m_fHeartBeatTime = 0;
						m_bHeartBeat = false;
					}
				}
				m_sprHeartBeat.alpha = m_fHeartBeatTime;
			}
		}
	}

	/// <summary>
	/// Combo display: full alpha for the first 0.7 seconds after a hit, then fading as (1.2 - t) x
	/// 2, for example 0.5 at t = 0.95, hidden after 1.2 seconds, and the combo is reset after 1.5.
	/// Only combos of 2 or more are shown, and the timer stops while reloading, so a reload does
	/// not break a combo.
	/// </summary>
	void UpdateCombo()
	{
		if ( m_bResult ) {
			return;
		}

		if ( m_bReload ) {
			return;
		}

		if ( !DataManager.Instance.m_bComboFlag ) {
			return;
		}
		
		DataManager.Instance.m_fComboFalgCount += Time.deltaTime;
		
		if ( DataManager.Instance.m_fComboFalgCount <= 1.2f ) {
			if ( DataManager.Instance.m_nCombo >= 2 ) {
				if ( DataManager.Instance.m_fComboFalgCount <= 0.7f ) {
					SetCombo(DataManager.Instance.m_nCombo, 1.0f);
				} else {
					SetCombo(DataManager.Instance.m_nCombo, (1.2f - DataManager.Instance.m_fComboFalgCount) * 2);
				}
			}
		} else if ( DataManager.Instance.m_fComboFalgCount > 1.2f && m_sprComboText.enabled ) {
			SetCombo(0, 1.0f, false);
		}
		
		if ( DataManager.Instance.m_fComboFalgCount > 1.5f ) {
			DataManager.Instance.m_nCombo = 0;
			DataManager.Instance.m_fComboFalgCount = 0;
			DataManager.Instance.m_bComboFlag = false;
		}
	}

	/// <summary>
	/// Counts the refire wait and the reload; both are frozen while dead or after the result, since
	/// those checks return first.
	/// </summary>
	void UpdateFire()
	{
		if ( m_bResult ) { // 결과창 열림
			return;
		}

		if ( m_bPlayerDead ) {
			return;
		}

		if ( !m_bReFire ) {
			m_fReFireTime += Time.deltaTime;

			if ( m_fReFireTime > m_fReFire ) {
				m_fReFireTime = 0;
				m_bReFire = true;
			}
		}

		if ( m_bReload ) {
			m_fReloadTime += Time.deltaTime;
			if ( m_fReloadTime > m_fReload ) {
				m_fReloadTime = 0;
				m_bReload = false;
				m_lbReload.enabled = m_bReload;
				m_sprReload.enabled = m_bReload;
				
				// Fills the magazine from the reserve, for example 30 per magazine with 5 loaded
				// needs 25: a reserve of 40 drops to 15 with 30 loaded, and a reserve of 10 is
				// used up with 15 loaded.
				if ( m_nLeftBullet[m_nWeaponSelectSlot] >= m_stWeapon[m_nWeaponSelectSlot].nBullet - m_stWeapon[m_nWeaponSelectSlot].nCurrBullet ) {
					m_nLeftBullet[m_nWeaponSelectSlot] -= m_stWeapon[m_nWeaponSelectSlot].nBullet - m_stWeapon[m_nWeaponSelectSlot].nCurrBullet;
					m_stWeapon[m_nWeaponSelectSlot].nCurrBullet = m_stWeapon[m_nWeaponSelectSlot].nBullet;
				} else if ( m_stWeapon[m_nWeaponSelectSlot].nBullet >= m_nLeftBullet[m_nWeaponSelectSlot] + m_stWeapon[m_nWeaponSelectSlot].nCurrBullet ) {
					m_stWeapon[m_nWeaponSelectSlot].nCurrBullet = m_nLeftBullet[m_nWeaponSelectSlot] + m_stWeapon[m_nWeaponSelectSlot].nCurrBullet;
					m_nLeftBullet[m_nWeaponSelectSlot] = 0;
				} else {
					m_nLeftBullet[m_nWeaponSelectSlot] -= m_stWeapon[m_nWeaponSelectSlot].nCurrBullet;
					m_stWeapon[m_nWeaponSelectSlot].nCurrBullet = m_stWeapon[m_nWeaponSelectSlot].nBullet;
				}
			}
			// The reload ring empties as time passes, for example 1.5 of 3 seconds gives 0.5.
			m_sprReload.fillAmount = 1 - (m_fReloadTime / m_fReload);
		}
	}
		
	void UpdateAction()
	{
		if ( m_bResult ) { // 결과창 열림
			return;
		}

		if ( m_bPlayerDead) {
			return;
		}
				
		bool bPlayerSelectedWeapon = m_objPlayer.GetComponent<PlayerControl>().IsWeaponEnable();
			
		// Standing regains endurance, and the first standing frame after moving sends the stop
		// animation that suits the attack state.
		if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
			if ( m_bHaveStaminaItem ) {
				m_objPlayer.GetComponent<PlayerControl>().AddEndurance(Time.deltaTime*7);
			} else {
				m_objPlayer.GetComponent<PlayerControl>().AddEndurance(Time.deltaTime*5);
			}

			if ( !m_bMoveStop ) {
				if ( m_eAttackStatus == ATTACK_STATUS.e_STOP ) {
					if ( m_bReload ) {
						m_objPlayer.SendMessage("WeaponAniReloadPlay", false);
					} else {
						m_objPlayer.SendMessage("AnimationPlay2L", "Idle");
					}
				} else if ( m_eAttackStatus == ATTACK_STATUS.e_PUNCH ) {
					m_objPlayer.SendMessage("PunchAniPlay", false);
				} else if ( m_eAttackStatus == ATTACK_STATUS.e_GRANADE ) {
					m_objPlayer.SendMessage("GrenadeAniPlay", false);
				} else if ( m_eAttackStatus == ATTACK_STATUS.e_GUN ) {
					if ( m_bReload ) {
						m_objPlayer.SendMessage("WeaponAniReloadPlay", false);
					} else {
						m_objPlayer.SendMessage("WeaponAniPlay", false);
					}
				}
				m_fIdleTime = 0;
				m_nZombieSpawnAddCount = Random.Range(0,5);
				m_bMoveStop = true;
			} else {
				// While reloading or waiting to refire, this return also skips the attack handling
				// and the punch and grenade timers below for this frame.
				if ( m_bReload || !m_bReFire) {
					return;
				}

				m_fIdleTime += Time.deltaTime;
				m_fZombieSpawnCount += Time.deltaTime;
				
				// Idle motion draws 1 to 4 play a special motion and the other three draws plain
				// idle.
				if ( m_fIdleTime > 3.0f ) {				
					int nIdleMotion = Random.Range(0, 7);
					if ( nIdleMotion == 1 ) {
						m_objPlayer.SendMessage("AnimationPlayFade2L", "Idle_CheckWatch");
					} else if ( nIdleMotion == 2 ) {
						m_objPlayer.SendMessage("AnimationPlayFade2L", "Idle_WipeMouth");
					} else if ( nIdleMotion == 3 ) {
						m_objPlayer.SendMessage("AnimationPlayFade2L", "Idle_HandOnHips");
					} else if ( nIdleMotion == 4 ) {
						m_objPlayer.SendMessage("AnimationPlayFade2L", "Idle_CrossedArms");
					} else {
						m_objPlayer.SendMessage("AnimationPlayFade2L", "Idle");
					}

					if ( bPlayerSelectedWeapon ) {
						m_objPlayer.GetComponent<PlayerControl>().SetWeapon(WEAPON_TYPE.e_NONE, false);
					}

					m_fIdleTime = 0;
				}
			}
		} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
			// Keyboard movement runs at 3.2 x GetSpeed units per second in the direction from
			// ControlKeyBoard, halved at zero endurance; joystick movement happens in
			// ControlJoyStick, but endurance drains here for both.
			float nEndurance = m_objPlayer.GetComponent<PlayerControl>().GetEndurance();
			float nMoveSpeed = m_objPlayer.GetComponent<PlayerControl>().GetSpeed();
			if ( nEndurance > 0 ) {
				if ( m_eMoveStaus == MOVE_STATUS.e_FOWARD ) {
					m_objPlayer.transform.Translate (Vector3.forward * Time.deltaTime * 3.2f * nMoveSpeed);
				} else if ( m_eMoveStaus == MOVE_STATUS.e_BACKWARD ) {
					m_objPlayer.transform.Translate (Vector3.back * Time.deltaTime * 3.2f * nMoveSpeed);
				} else if ( m_eMoveStaus == MOVE_STATUS.e_RIGHT ) {
					m_objPlayer.transform.Translate(Vector3.right * Time.deltaTime * 3.2f * nMoveSpeed);
				} else if ( m_eMoveStaus == MOVE_STATUS.e_LEFT ) {
					m_objPlayer.transform.Translate(Vector3.left * Time.deltaTime * 3.2f * nMoveSpeed);
				}
			} else {
				if ( m_eMoveStaus == MOVE_STATUS.e_FOWARD ) {
					m_objPlayer.transform.Translate (Vector3.forward * Time.deltaTime * 3.2f * nMoveSpeed * 0.5f);
				} else if ( m_eMoveStaus == MOVE_STATUS.e_BACKWARD ) {
					m_objPlayer.transform.Translate (Vector3.back * Time.deltaTime * 3.2f * nMoveSpeed * 0.5f);
				} else if ( m_eMoveStaus == MOVE_STATUS.e_RIGHT ) {
					m_objPlayer.transform.Translate(Vector3.right * Time.deltaTime * 3.2f * nMoveSpeed * 0.5f);
				} else if ( m_eMoveStaus == MOVE_STATUS.e_LEFT ) {
					m_objPlayer.transform.Translate(Vector3.left * Time.deltaTime * 3.2f * nMoveSpeed * 0.5f);
				}
			}

			if ( m_bHaveStaminaItem ) {
				m_objPlayer.GetComponent<PlayerControl>().RemoveEndurance(Time.deltaTime*1.6f);
			} else {
				m_objPlayer.GetComponent<PlayerControl>().RemoveEndurance(Time.deltaTime*2.0f);
			}

			if ( m_bMoveStop ) {
				if ( m_eAttackStatus == ATTACK_STATUS.e_STOP ) {
					if ( m_bReload ) {
						m_objPlayer.SendMessage("WeaponAniReloadPlay", true);
					} else {
						m_objPlayer.SendMessage("AnimationPlay2L", "Walk 0");
					}
				} else if ( m_eAttackStatus == ATTACK_STATUS.e_PUNCH ) {
					m_objPlayer.SendMessage("PunchAniPlay", true);
				} else if ( m_eAttackStatus == ATTACK_STATUS.e_GRANADE ) {
					m_objPlayer.SendMessage("GrenadeAniPlay", true);
				} else if ( m_eAttackStatus == ATTACK_STATUS.e_GUN ) {
					if ( m_bReload ) {
						m_objPlayer.SendMessage("WeaponAniReloadPlay", true);
					} else {
						m_objPlayer.SendMessage("WeaponAniPlay", true);
					}
				}
				
				m_bMoveStop = false;
			}
		}
		
		// At most one shot per frame, gated by the refire wait, the reload and a loaded bullet;
		// holding fire keeps shooting at the weapon's refire rate.
		if ( m_eAttackStatus == ATTACK_STATUS.e_GUN ) { // 총쏘기
			if ( m_bReload ) {
				return;
			}
			if ( !m_bReFire ) {
				return;
			}
			if ( m_stWeapon[m_nWeaponSelectSlot].nCurrBullet <= 0 ) {
				return;
			}

			GameObject objBullet = null;
			if ( m_eWeaponType == WEAPON_TYPE.e_RIPLE || m_eWeaponType == WEAPON_TYPE.e_SNIPER ) {
				objBullet = Instantiate(Resources.Load("Bullet/bullet_sniper"))as GameObject;
			} else if ( m_eWeaponType == WEAPON_TYPE.e_PISTOL ) {
				objBullet = Instantiate(Resources.Load("Bullet/bullet_pistol"))as GameObject;
			} else if ( m_eWeaponType == WEAPON_TYPE.e_SHOTGUN ) {
				objBullet = Instantiate(Resources.Load("Bullet/bullet_shotgun"))as GameObject;
			} else {
				objBullet = Instantiate(Resources.Load("Bullet/bullet_rifle"))as GameObject;
			}
			objBullet.GetComponent<bulletController>().SetAimMove(m_bAimMove);
			objBullet.GetComponent<bulletController>().SetAccurate(m_stWeapon[m_nWeaponSelectSlot].nAccurate);
			objBullet.transform.position = m_objGunfirePosition.position;
			objBullet.transform.rotation = m_objGunfirePosition.rotation;
			
			GameObject objSmoke = Instantiate(Resources.Load("Effect/GunFire_01"))as GameObject;
			GameObject objMuzzle = null;
			if ( m_eWeaponType == WEAPON_TYPE.e_SHOTGUN ) {
				objMuzzle = Instantiate(Resources.Load("Effect/GunFire_Shotgun"))as GameObject;
				objBullet.GetComponent<bulletController>().m_eType = BulletType.e_SHOTGUN;
			} else if ( m_eWeaponType == WEAPON_TYPE.e_RIPLE ||  m_eWeaponType == WEAPON_TYPE.e_SNIPER ) {
				objMuzzle = Instantiate(Resources.Load("Effect/GunFire"))as GameObject;
				objBullet.GetComponent<bulletController>().m_eType = BulletType.e_SNIPER;
			} else {
				objMuzzle = Instantiate(Resources.Load("Effect/GunFire"))as GameObject;
			}
			objMuzzle.transform.position = m_objGunfirePosition.position;
			objSmoke.transform.position = m_objGunfirePosition.position;
			
			// Muzzle flash and smoke face backwards from the fire point, turned 180 degrees about
			// the vertical axis.
			Vector3 vecMuzzleRot = new Vector3(m_objGunfirePosition.rotation.eulerAngles.x, m_objGunfirePosition.rotation.eulerAngles.y + 180, m_objGunfirePosition.rotation.eulerAngles.z);
			objMuzzle.transform.rotation = Quaternion.Euler(vecMuzzleRot.x, vecMuzzleRot.y, vecMuzzleRot.z);
			objSmoke.transform.rotation = Quaternion.Euler(vecMuzzleRot.x, vecMuzzleRot.y, vecMuzzleRot.z);
			
			m_objPlayer.SendMessage("SetUsedWeapon", true);
			m_fIdleTime = 0;

			WEAPON_TYPE eSelectWeapon = m_objPlayer.GetComponent<PlayerControl>().GetSelectedWeapon();
			if ( !bPlayerSelectedWeapon ) {
				m_objPlayer.GetComponent<PlayerControl>().SetWeapon(eSelectWeapon, true);
			}
			
			// Sound indexes are the weapon type value minus 1.
			SoundManager.Instance.PlayWeaponFireSound((int)m_eWeaponType - 1);
			
			m_bReFire = false;
			
			// 총 데미지
			SetPlayerToMonsterDamage(m_nWeaponSelectSlot);
			
			// 탄소모
			m_stWeapon[m_nWeaponSelectSlot].nCurrBullet -= 1;
			
			// An empty magazine with reserve left starts the reload at once; m_bReFire is set so
			// no refire wait is left over when the reload finishes.
			if ( m_stWeapon[m_nWeaponSelectSlot].nCurrBullet <= 0 && m_nLeftBullet[m_nWeaponSelectSlot] > 0 ) {
				m_bReload = true;
				m_bReFire = true;
				m_lbReload.enabled = m_bReload;
				m_sprReload.enabled = m_bReload;
				m_sprReload.fillAmount = 1;
				SoundManager.Instance.PlayWeaponReloadSound((int)m_eWeaponType - 1);
			}

			if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
				if ( m_bReload ) {
					m_objPlayer.SendMessage("WeaponAniReloadPlay", false);
				} else {
					m_objPlayer.SendMessage("WeaponAniPlay", false);
				}
			} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
				if ( m_bReload ) {
					m_objPlayer.SendMessage("WeaponAniReloadPlay", true);
				} else {
					m_objPlayer.SendMessage("WeaponAniPlay", true);
				}
			}
		} else if ( m_eAttackStatus == ATTACK_STATUS.e_PUNCH ) { // 주먹
			// The punch object spawns on the first frame only, 1 unit in front of the player at
			// height 1, with the camera pushed to z 0.2; later frames put the camera back at the z
			// saved in Update.
			if ( m_bPunch ) {
				if ( m_fPunchTime == 0 ) {
					GameObject objPunch = Instantiate(Resources.Load("Bullet/punch"))as GameObject;					
					Vector3 BulletStartPosition = new Vector3(m_objPlayer.transform.position.x, 1.0f, m_objPlayer.transform.position.z);
					objPunch.transform.position = BulletStartPosition;
					objPunch.transform.rotation = m_objPlayer.transform.rotation;
					objPunch.transform.Translate(Vector3.forward * 1);
					m_fIdleTime = 0;

					WEAPON_TYPE eSelectWeapon = m_objPlayer.GetComponent<PlayerControl>().GetSelectedWeapon();
					if ( !bPlayerSelectedWeapon ) {
						m_objPlayer.GetComponent<PlayerControl>().SetWeapon(eSelectWeapon, true);
					}
					Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y, 0.2f);
					
					if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
						m_objPlayer.SendMessage("PunchAniPlay", false);
					} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
						m_objPlayer.SendMessage("PunchAniPlay", true);
					}
					
					int nPunch = Random.Range (0, 4);
					SoundManager.Instance.PlayWeaponSwingSound(nPunch);
				} else {
					Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y, m_fPunchCameraPosZ);
				}
			}
		} else if ( m_eAttackStatus == ATTACK_STATUS.e_GRANADE ) { // 수류탄
			if ( !m_bGrenade ) {
				return;
			}
			
			// The first frame plays the throw animation; past 0.5 seconds the grenade spawns 1
			// unit ahead and 1.9 up, tilted 20 degrees upward, and the state returns to e_STOP so
			// only one grenade spawns.
			if ( m_fGrenadeTime == 0 ) {
				if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
					m_objPlayer.SendMessage("GrenadeAniPlay", false);
				} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
					m_objPlayer.SendMessage("GrenadeAniPlay", true);
				}
				m_fIdleTime = 0;
			} else if ( m_fGrenadeTime > 0.5f ) {
				m_eAttackStatus = ATTACK_STATUS.e_STOP;
				
				GameObject objBullet = Instantiate(Resources.Load("Bullet/Grenade"))as GameObject;
				objBullet.transform.position = m_objPlayer.transform.position + m_objPlayer.transform.forward + new Vector3(0, 1.9f, 0);
				objBullet.transform.rotation = m_objPlayer.transform.rotation;
				objBullet.transform.Rotate(new Vector3(-20, 0, 0));
			}
		}
		
		// Punch and grenade timers run here, after the attack step, so the spawn frame sees a time
		// of exactly 0.
		if ( m_bPunch ) {
			if ( m_fPunchTime >= 0.48f ) {
				SetPunch();
				m_eAttackStatus = ATTACK_STATUS.e_STOP;
				if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
					m_objPlayer.SendMessage("AnimationPlay2L", "Idle");
				} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
					m_objPlayer.SendMessage("AnimationPlay2L", "Walk 0");
				}
			}
			m_fPunchTime += Time.deltaTime;
		}
		
		if ( m_bGrenade ) {
			m_fGrenadeTime += Time.deltaTime;
			if ( m_fGrenadeTime > 1.5f ) {
				m_fGrenadeTime = 0;
				m_bGrenade = false;
				m_eAttackStatus = ATTACK_STATUS.e_STOP;
				if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
					m_objPlayer.SendMessage("AnimationPlay2L", "Idle");
				} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
					m_objPlayer.SendMessage("AnimationPlay2L", "Walk 0");
				}
			}
		}
	}

	/// <summary>
	/// Still: the four crosshair parts sit 20 units from the centre, 5 units low; moving: 40 units,
	/// shifted 5 units left.
	/// </summary>
	void UpdateAim()
	{
		int nPlus = 0;
		int nViewPos = -5; 
		if ( !m_bAimMove ) {
			m_sprAimLine[0].transform.localPosition = new Vector3(-20 + nPlus, 0 + nViewPos, 0);
			m_sprAimLine[1].transform.localPosition = new Vector3(20 + nPlus, 0 + nViewPos, 0);
			m_sprAimLine[2].transform.localPosition = new Vector3(0 + nPlus, 20 + nViewPos, 0);
			m_sprAimLine[3].transform.localPosition = new Vector3(0 + nPlus, -20 + nViewPos, 0);
		} else {
			m_sprAimLine[0].transform.localPosition = new Vector3(-40 + nPlus + nViewPos, 0, 0);
			m_sprAimLine[1].transform.localPosition = new Vector3(40 + nPlus + nViewPos, 0, 0);
			m_sprAimLine[2].transform.localPosition = new Vector3(0 + nPlus + nViewPos, 40, 0);
			m_sprAimLine[3].transform.localPosition = new Vector3(0 + nPlus + nViewPos, -40, 0);
		}
	}

	// 좀비 소환
	void UpdateSpawnMonster()
	{
		// Spawns like SpawnMonster, but the counter resets only on success, so a blocked direction
		// is retried next frame; the zombie is tagged "Enemy" and gets no day-over, night or alarm
		// event.
		if ( m_bResult ) {
			return;
		}
				
		if ( m_bPlayerDead) {
			return;
		}
		
		if ( m_fZombieSpawnCount > 5 + m_nZombieSpawnAddCount ) {
			string strName = string.Empty;
			string strColor = string.Empty;
			
			int nRand = Random.Range(0, 7);
			int nColor = Random.Range(0, 3);
			
			if ( nRand == 0 ) {
				strName =  "SimpleZombies_01";
			} else if ( nRand == 1 ) {
				strName =  "SimpleZombies_02";
			} else if ( nRand == 2 ) {
				strName =  "SimpleZombies_03";
			} else if ( nRand == 3 ) {
				strName =  "SimpleZombies_Punk";
			} else if ( nRand == 4 ) {
				strName =  "SimpleZombies_BusinessMan";
			} else if ( nRand == 5 ) {
				strName =  "SimpleZombies_Sherif";
			} else if ( nRand == 6 ) {
				strName =  "SimpleZombies_Police";
			}
			
			if ( nColor == 0 ) {
				strColor = "_Blue";
			} else if ( nColor == 1 ) {
				strColor = "_Green";
			} else if ( nColor == 2 ) {
				strColor = "_Grey";
			}
			
			Vector3 vecSpawnDir = m_objPlayer.transform.position;
			int nSpawnPos = Random.Range(0, 4);
			if ( nSpawnPos == 0 ) {
				vecSpawnDir = m_objPlayer.transform.forward;
			} else if ( nSpawnPos == 1 ) {
				vecSpawnDir = -m_objPlayer.transform.forward;
			} else if ( nSpawnPos == 2 ) {
				vecSpawnDir = m_objPlayer.transform.right;
			} else if ( nSpawnPos == 3 ) {
				vecSpawnDir = -m_objPlayer.transform.right;
			}
			
			if ( !Physics.Raycast(m_objPlayer.transform.position, vecSpawnDir, 24) ) {
				m_fZombieSpawnCount = 0;
				int nSpawnType = Random.Range(0, 100);
				GameObject objMonster;
				
				if ( nSpawnType >= 98 ) {
					objMonster = Instantiate(Resources.Load("Monster/SimpleZombies_Tank"))as GameObject;
				} else if ( nSpawnType >= 95 ) {
					objMonster = Instantiate(Resources.Load("Monster/SimpleZombies_Boomer"))as GameObject;	
				} else {
					objMonster = Instantiate(Resources.Load("Monster/" + strName + strColor))as GameObject;
				} 
				
				objMonster.transform.position = m_objPlayer.transform.position + vecSpawnDir * 24;
				objMonster.tag = "Enemy";
				if ( DataManager.Instance.m_nGameMode != GameMode.STORY ) {
					objMonster.GetComponent<ZombieManager>().SetInfinityZombieStat(m_fAutoSpawnUnlimitCount);
				}
				m_nZombieSpawnAddCount = Random.Range(0, 5);
			}
		}
	}

	/// <summary>
	/// Touch controls run before the keyboard, so a keyboard key can override the move state set by
	/// the joystick in the same frame.
	/// </summary>
	void ControlPlayer()
	{
		if ( m_bResult ) { // 결과창 열림
			return;
		}
		
		if ( m_bPlayerDead) {
			return;
		}

		ControlJoyStick();
		ControlKeyBoard();
	}

	void ControlJoyStick()
	{
		// 무브패드
        if (TouchControlsKit.TCKInput.GetTouchPhase ("Joystick0") == TouchControlsKit.TCKTouchPhase.Moved 
				|| TouchControlsKit.TCKInput.GetTouchPhase ("Joystick0") == TouchControlsKit.TCKTouchPhase.Stationary) {
			// Forward speed is 1 unit per second times the vertical axis. Controller mode 1
			// strafes at 2 units per second; mode 0 turns at 25 degrees per second times the axis
			// times 0.5 + sensitivity x 2, for example sensitivity 0.5 gives 37.5 degrees per
			// second at full tilt.
			var move = new Vector2 (TouchControlsKit.TCKInput.GetAxis ("Joystick0", "Horizontal"), TouchControlsKit.TCKInput.GetAxis ("Joystick0", "Vertical"));

			m_objPlayer.transform.position += m_objPlayer.transform.forward * move.y * 1.0f * Time.deltaTime;

			if ( DataManager.Instance.GetAccount().m_nController > 0) {
				m_objPlayer.transform.position += m_objPlayer.transform.right * move.x * 2.0f * Time.deltaTime;
			} else {
				float rate = 0.5f + DataManager.Instance.GetAccount().m_fControlSensitive * 2.0f;
	            m_objPlayer.transform.Rotate( new Vector3( 0, move.x * 25 * Time.deltaTime * rate, 0 ) );
			}

			m_bAimMove = true;
			if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
				m_ePlayerStaus = PLAYER_STATUS.e_MOVE;
			}
		} else if ( TouchControlsKit.TCKInput.GetTouchPhase( "Joystick0" ) == TouchControlsKit.TCKTouchPhase.NoTouch ) {
			m_bAimMove = false;
			if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
				m_ePlayerStaus = PLAYER_STATUS.e_STOP;
				m_eMoveStaus = MOVE_STATUS.e_STOP;
			}
		}

		// 터치패드
		if (TouchControlsKit.TCKInput.GetTouchPhase ("Touchpad") == TouchControlsKit.TCKTouchPhase.Moved) {
			m_TouchHorizontal = TouchControlsKit.TCKInput.GetAxis ("Touchpad", "Horizontal");
			m_TouchVertical = TouchControlsKit.TCKInput.GetAxis ("Touchpad", "Vertical");


			// Touchpad turning is applied per frame without Time.deltaTime: 12 x axis x rate
			// degrees each frame it moves.
			float rate = 0.5f + DataManager.Instance.GetAccount().m_fControlSensitive * 2.0f;
			m_objPlayer.transform.Rotate (0, m_TouchHorizontal * 12.0f * rate, 0);
		}
	}

	/// <summary>
	/// Turns the player 20 degrees per second times x and moves it 2 units per second times y along
	/// its facing.
	/// </summary>
	void Move( Vector2 moveVector )
	{	
		m_objPlayer.transform.Rotate( new Vector3( 0, moveVector.x * 20 * Time.deltaTime, 0 ) );
		m_objPlayer.transform.position += m_objPlayer.transform.forward * moveVector.y * 2 * Time.deltaTime;				
	}

	void ControlCamera()
	{
		if ( m_bPlayerDead ) {
			return;
		}

		Vector3 vecOffset = new Vector3( 0, 19, 0 );

		m_MiniMapCamera.transform.position = Camera.main.transform.position - vecOffset;
	}

	/// <summary>
	/// Space fires and, on release, stops firing and sets the player to standing; Return punches
	/// unless a punch is running.
	/// </summary>
	void ControlWeapon()
	{
		if (m_bReFire == true) {
			// 총발사
			if (Input.GetKeyDown (KeyCode.Space)) {
				OnButtonFirePress ();
			}
		}

		if (Input.GetKeyUp (KeyCode.Space)) {
			OnButtonFireRelease ();
		}

		if (m_bPunch == false) {
			// 주먹
			if (Input.GetKeyDown (KeyCode.Return)) {
				OnButtonPunchPress ();
			}
		}

		if (Input.GetKeyUp (KeyCode.Space)) {
			m_ePlayerStaus = PLAYER_STATUS.e_STOP;
			m_objPlayer.SendMessage ("SetUsedWeapon", false);
		}
	}

	void ControlKeyBoard()
	{
		// 무기관련
		ControlWeapon ();

		// 캐릭터 이동
		if ( ( Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.RightArrow) ) ||
		   ( Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.D) ) ) {
		} else if ( ( Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.DownArrow) ) ||
		   ( Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.S) ) ) {		   
		} else if ( ( Input.GetKey(KeyCode.DownArrow) && Input.GetKey(KeyCode.LeftArrow) ) ||
		   ( Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.A) ) ) {					
		} else if ( ( Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.UpArrow) ) ||
		   ( Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.W) ) ) {			
		} else if ( Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W) ) {
			// Diagonal pairs are matched first and keep the previous m_eMoveStaus, so holding W
			// and then adding D keeps moving forward.
			m_eMoveStaus = MOVE_STATUS.e_FOWARD;
		} else if ( Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) ) {
			m_eMoveStaus = MOVE_STATUS.e_RIGHT;
		} else if ( Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S) ) {
			m_eMoveStaus = MOVE_STATUS.e_BACKWARD;
		} else if ( Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) ) {
			m_eMoveStaus = MOVE_STATUS.e_LEFT;
		} 
		
		if ( Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) ||
		   	Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) ) {
			m_bAimMove = true;
			if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
				m_ePlayerStaus = PLAYER_STATUS.e_MOVE;
			}
		}
		
		// Releasing any one movement key stops movement for that frame, even if another is still
		// held; the next frame the held key sets the move state again.
		if ( Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D) ||
		   	Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A) ) {
			if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
				m_bAimMove = false;
				m_ePlayerStaus = PLAYER_STATUS.e_STOP;
				m_eMoveStaus = MOVE_STATUS.e_STOP;
			}
		}
		
		if ( Input.GetKeyDown (KeyCode.G ) ) {
			OnGrenadeThrow();
		}
	}

	/// <summary>
	/// Shows the text and restarts its 5-second display time.
	/// </summary>
	public void SetInstanceMessage(string strMessage)
	{
		m_lbInstanceMessage.enabled = true;
		m_fInstanceMessageTime = 0;
		m_lbInstanceMessage.text = strMessage;
	}

	/// <summary>
	/// Firing is ignored while a punch is running; it sets the mode, and the shot happens in
	/// UpdateAction.
	/// </summary>
	public void OnButtonFirePress()
	{
		if ( m_bResult ) { // 결과창 열림
			return;
		}

		if ( m_bPlayerDead ) {
			return;
		}

		if ( m_bPunch ) {
			return;
		}
		
		m_eAttackStatus = ATTACK_STATUS.e_GUN;
	}
	
	/// <summary>
	/// Runs even after the result or death, setting the standing or walking animation by the
	/// current move state.
	/// </summary>
	public void OnButtonFireRelease()
	{
		m_eAttackStatus = ATTACK_STATUS.e_STOP;
		if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {	
			if ( m_bReload ) {
				m_objPlayer.SendMessage("WeaponAniReloadPlay", false);
			} else {
				m_objPlayer.SendMessage("AnimationPlayFade2L", "Idle");
			}
		} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
			if ( m_bReload ) {
				m_objPlayer.SendMessage("WeaponAniReloadPlay", true);
			} else {
				m_objPlayer.SendMessage("AnimationPlay2L", "Walk 0");
			}
		}
		m_objPlayer.SendMessage("SetUsedWeapon", false);
	}
	
	public void OnButtonPunchPress()
	{
		if ( m_bResult ) { // 결과창 열림
			return;
		}

		if ( m_bPlayerDead ) {
			return;
		}


		if ( m_bPunch ) {
			return;
		}
		
		m_bPunch = true;
		m_fPunchTime = 0;	
		m_eAttackStatus = ATTACK_STATUS.e_PUNCH;
	}
	
	/// <summary>
	/// The state is set to standing before the test, so the idle animation is the one sent.
	/// </summary>
	public void OnButtonPunchRelease()
	{
		SetPunch();
		m_ePlayerStaus = PLAYER_STATUS.e_STOP;
		if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
			m_objPlayer.SendMessage("AnimationPlayFade2L", "Idle");
		} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
			m_objPlayer.SendMessage("AnimationPlay2L", "Walk 0");
		}
	}
	
	/// <summary>
	/// A new throw is refused while reloading or while a grenade throw is still running.
	/// </summary>
	public void OnGrenadeThrow()
	{
		if ( m_bResult ) { // 결과창 열림
			return;
		}
		
		if ( m_bPlayerDead ) {
			return;
		}
		
		if ( m_bReload ) {
			return;
		}
		
		if ( m_bGrenade ) {
			return;
		}

		m_bGrenade = true;
		m_fGrenadeTime = 0;	
		m_eAttackStatus = ATTACK_STATUS.e_GRANADE;
	}

	/// <summary>
	/// Manual reload starts only when the magazine is not full and the reserve has bullets.
	/// </summary>
	public void OnButtonReloadWeapon()
	{
		if ( m_stWeapon[m_nWeaponSelectSlot].nCurrBullet < m_stWeapon[m_nWeaponSelectSlot].nBullet && m_nLeftBullet[m_nWeaponSelectSlot] > 0 ) {
			m_bReload = true;
			m_bReFire = true;
			m_lbReload.enabled = m_bReload;
			m_sprReload.enabled = m_bReload;
			m_sprReload.fillAmount = 1;
			SoundManager.Instance.PlayWeaponReloadSound((int)m_eWeaponType - 1);
			if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
				m_objPlayer.SendMessage("WeaponAniReloadPlay", false);
			} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
				m_objPlayer.SendMessage("WeaponAniReloadPlay", true);
			}
		}
	}

	/// <summary>
	/// Moves to the next slot with a weapon, wrapping at the slot count and giving up after 31
	/// steps; a switch to an empty magazine with reserve left starts a reload.
	/// </summary>
	public void OnButtonChangeWeapon()
	{
		int nTryCount = 0;
		
		if ( m_bResult ) { // 결과창 열림
			return;
		}

		// 무기 교체
		if ( m_bPlayerDead ) {
			return;
		}
		
        m_nWeaponSelectSlot ++;
        if ( m_nWeaponSelectSlot >= DataManager.Instance.GetAccount().GetPlayer().GetWeaponSlotCount() ) {
            m_nWeaponSelectSlot = 0;
        }
        while( m_stWeapon[m_nWeaponSelectSlot].nID <= 0 ) {
            m_nWeaponSelectSlot++;
            if ( m_nWeaponSelectSlot >= DataManager.Instance.GetAccount().GetPlayer().GetWeaponSlotCount() ) {
                m_nWeaponSelectSlot = 0;
            }
			nTryCount++;
			if ( nTryCount > 30 ) {
				return;
			}
        }
		SetWeapon(m_nWeaponSelectSlot, true);
		
		// 총알 다떨어졌을때 리로드
		if ( m_stWeapon[m_nWeaponSelectSlot].nCurrBullet <= 0 && m_nLeftBullet[m_nWeaponSelectSlot] > 0 ) {
			m_bReload = true;
			m_bReFire = true;
			m_lbReload.enabled = m_bReload;
			m_sprReload.enabled = m_bReload;
			m_sprReload.fillAmount = 1;
			SoundManager.Instance.PlayWeaponReloadSound((int)m_eWeaponType - 1);
			if ( m_ePlayerStaus == PLAYER_STATUS.e_STOP ) {
				m_objPlayer.SendMessage("WeaponAniReloadPlay", false);
			} else if ( m_ePlayerStaus == PLAYER_STATUS.e_MOVE ) {
				m_objPlayer.SendMessage("WeaponAniReloadPlay", true);
			}
		}
	}

	/// <summary>
	/// Button names map to slots 0 to 2, and any other name uses slot 0.
	/// </summary>
	public void OnPressItemSlot(GameObject Button)
	{
		int nSlot = 0;
		if ( Button.name == "ib_ItemSlot01Button" ) {
			nSlot = 0;
		} else if ( Button.name == "ib_ItemSlot02Button" ) {
			nSlot = 1;
		} else if ( Button.name == "ib_ItemSlot03Button" ) {
			nSlot = 2;
		}

		if ( !m_bItemTypeConsume[nSlot] ) {
			return;
		}
		
		// A consume item heals its gauge as a percentage of max HP, for example gauge 30 with max
		// HP 200 adds 60, then empties the slot.
		if ( DataManager.Instance.GetItemData().GetType(m_nItemSlot[nSlot]) == ITEM_TYPE.e_CONSUME ) {
			if ( m_bItemTypeConsume[nSlot] ) {
				float nRatio = DataManager.Instance.GetItemData().GetGauge(m_nItemSlot[nSlot]) * 0.01f;
				float nMaxHP = m_objPlayer.GetComponent<PlayerControl>().GetMaxHP();
				float nAdd = nMaxHP * nRatio;
				m_objPlayer.GetComponent<PlayerControl>().AddHP(nAdd);
				m_bItemTypeConsume[nSlot] = false;
				m_ibItemSlot[nSlot].isEnabled = false;
				m_sprItemSlotIcon[nSlot].enabled = false;
				m_nItemSlot[nSlot] = 0;
			}
		} else if ( DataManager.Instance.GetItemData().GetType(m_nItemSlot[nSlot]) == ITEM_TYPE.e_GRENADE ) {
			// A grenade is kept while reloading; otherwise the slot is emptied and the throw
			// starts.
			if ( m_bReload ) {
				return;
			}

			if ( m_bItemTypeConsume[nSlot] ) {
				m_bItemTypeConsume[nSlot] = false;
				m_ibItemSlot[nSlot].isEnabled = false;
				m_sprItemSlotIcon[nSlot].enabled = false;
				m_nItemSlot[nSlot] = 0;
				OnGrenadeThrow();
			}
		}
	}

	/// <summary>
	/// Credits the stage rewards and reports them to the server; progress advances only with at
	/// least one star, using the same one-step rule as SetResult.
	/// </summary>
	public void OnPressResultPopup()
	{
		DataManager.Instance.GetAccount().AddGold(DataManager.Instance.m_nGold);
		DataManager.Instance.GetAccount().AddFreeCash(DataManager.Instance.m_nFreeCash);

		string strURL = "http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0&money=" + DataManager.Instance.m_nGold;
		PHP.Instance.SendPacket(strURL, true);

		strURL = "http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=2&money=" + DataManager.Instance.m_nFreeCash;
		PHP.Instance.SendPacket(strURL, true);

		// 스테이지 갱신
		if ( m_nResultStarCount >= 1 ) {
			if ( !DataManager.Instance.m_bNight ) {
				if ( DataManager.Instance.m_nDay > DataManager.Instance.GetAccount().m_nDay ) {
					DataManager.Instance.GetAccount().m_nDay += 1;
				}
				strURL = "http://game-server.example/l4dfps/updateStage.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0&stage=" + DataManager.Instance.GetAccount().m_nDay;
				PHP.Instance.SendPacket(strURL, true);
			} else if ( DataManager.Instance.m_bNight ) {
				if ( DataManager.Instance.m_nDay > DataManager.Instance.GetAccount().m_nNight ) {
					DataManager.Instance.GetAccount().m_nNight += 1;
				}
				strURL = "http://game-server.example/l4dfps/updateStage.php?id=" + DataManager.Instance.GetIdentifier() + "&type=1&stage=" + DataManager.Instance.GetAccount().m_nNight;
				PHP.Instance.SendPacket(strURL, true);
			}
		}

		// Unlimited mode keeps the account's best score, kills and time; the time is the whole
		// seconds of m_fTimerPlayCount.
		if (DataManager.Instance.m_nGameMode == GameMode.UNLIMIT) {
			string strIdentifier = DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier;
			string strName = DataManager.Instance.GetAccount().GetName();
			string strLevel = DataManager.Instance.GetAccount().GetPlayer().GetLevel().ToString();
			string strCharID = DataManager.Instance.GetAccount().m_nCharSelectSlot.ToString();
			string strPlayTime = ((int)m_fTimerPlayCount).ToString();
			string strScore = DataManager.Instance.m_nScore.ToString();
			string strKills = DataManager.Instance.m_nKillZombie.ToString();
			
			if ( DataManager.Instance.GetAccount().m_nScore <= DataManager.Instance.m_nScore ) {
				DataManager.Instance.GetAccount().m_nScore = DataManager.Instance.m_nScore;
			}
			if ( DataManager.Instance.GetAccount().m_nKills <= DataManager.Instance.m_nKillZombie ) {
				DataManager.Instance.GetAccount().m_nKills = DataManager.Instance.m_nKillZombie;
			}
			if ( DataManager.Instance.GetAccount().m_nTime <= (int)m_fTimerPlayCount ) {
				DataManager.Instance.GetAccount().m_nTime = (int)m_fTimerPlayCount;
			}
		}



		// Saves before the ad, because the lobby is loaded afterwards by UpdateAdMobInter.
		DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
		DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
		OnShowAdMobInterstitialAd();
	}

	/// <summary>
	/// Time.timeScale 0 freezes every timer here that uses Time.deltaTime until OnPressResume
	/// restores 1.
	/// </summary>
	public void OnPressPauseMenu()
	{
		Time.timeScale = 0.0f;
        m_bPauseEnable = true;
		m_objPauseMenu.SetActive(true);

		int nSelectSensitive = (int)(DataManager.Instance.GetAccount().m_fControlSensitive * 100);
		m_sldSensitive.value = DataManager.Instance.GetAccount().m_fControlSensitive;
		// Controller 0 is shown as easy control and 1 as normal control.
		if ( DataManager.Instance.GetAccount().m_nController == 0 ) {
			m_tgEasyControl.value = true;
			m_tgNormalControl.value = false;
		} else if ( DataManager.Instance.GetAccount().m_nController == 1 ) {
			m_tgEasyControl.value = false;
			m_tgNormalControl.value = true;
		}
		
		if ( DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean ) {
			m_lbResume.text = DataManager.Instance.GetTextData().GetComment_kr(1501);
			m_lbBacktoLobby.text= DataManager.Instance.GetTextData().GetComment_kr(1502);
			m_lbControllerSetup.text= DataManager.Instance.GetTextData().GetComment_kr(1503);
			m_lbEasyControl.text= DataManager.Instance.GetTextData().GetComment_kr(1504);
			m_lbNormalControl.text= DataManager.Instance.GetTextData().GetComment_kr(1505);
			m_lbSensitive.text= DataManager.Instance.GetTextData().GetComment_kr(1506) + "  ( " + nSelectSensitive.ToString() + " )";
		} else if ( DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean ) {
			m_lbResume.text = DataManager.Instance.GetTextData().GetComment(1501);
			m_lbBacktoLobby.text= DataManager.Instance.GetTextData().GetComment(1502);
			m_lbControllerSetup.text= DataManager.Instance.GetTextData().GetComment(1503);
			m_lbEasyControl.text= DataManager.Instance.GetTextData().GetComment(1504);
			m_lbNormalControl.text= DataManager.Instance.GetTextData().GetComment(1505);
			m_lbSensitive.text= DataManager.Instance.GetTextData().GetComment(1506) + "  ( " + nSelectSensitive.ToString() + " )";
		}
	}

	public void OnPressResume()
	{
		Time.timeScale = 1.0f;
        m_bPauseEnable = false;
		m_objPauseMenu.SetActive(false);
	}

	/// <summary>
	/// Asks for confirmation with a yes/no box; the answer is handled in OnPressMessageBoxButton.
	/// </summary>
	public void OnpressBackToLobby()
	{
		if ( DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean ) {
			m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1033);
		} else if ( DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean ) {
			m_strMessage = DataManager.Instance.GetTextData().GetComment(1033);
		}
		SetMessageBox(true, MessageBoxType.e_YESNO, m_strMessage, MESSAGE_TYPE.e_InGame_BacktoLobby);
	}

	/// <summary>
	/// Every button is hidden first and only the ones for the requested type are shown; closing
	/// returns before m_eMessageType is stored, so the previous action survives for the button
	/// handler.
	/// </summary>
	void SetMessageBox(bool bEnable, MessageBoxType Type = MessageBoxType.e_Disable, string strMessage = "", MESSAGE_TYPE eMessageType = MESSAGE_TYPE.e_None)
	{
		m_objMessageBox.SetActive(bEnable);
		m_lbMessage.enabled = bEnable;
		m_ibMessageNo.gameObject.SetActive(false);
		m_ibMessageYes.gameObject.SetActive(false);
		m_ibMessageOK.gameObject.SetActive(false);
		m_eMessagBoxType = Type;
		m_fMessageTime = 0;

		if ( !bEnable) {
			return;
		}

		m_eMessageType = eMessageType;

		if ( Type == MessageBoxType.e_YESNO ) {
			m_ibMessageNo.gameObject.SetActive(bEnable);
			m_ibMessageYes.gameObject.SetActive(bEnable);
		} else if ( Type == MessageBoxType.e_OK ) {
			m_ibMessageOK.gameObject.SetActive(bEnable);
		}
		
		m_lbMessage.text = strMessage;
	}

	/// <summary>
	/// Yes on the back-to-lobby question restores normal time and goes through the reward video;
	/// the lobby is loaded by UpdateAdMobReward.
	/// </summary>
	public void OnPressMessageBoxButton(GameObject Button)
	{
		SetMessageBox(false);
			
		if ( Button.name == "ib_Yes" ) {
			if ( m_eMessageType == MESSAGE_TYPE.e_InGame_BacktoLobby ) {
				Time.timeScale = 1.0f;
				OnClickAddMobShowRewardVideo();
			}
		}
	}
	
	public void OnClickAddMobShowRewardVideo()
	{
		// With no video ready, a new request is made and the flag is set, so the next frame goes
		// to the lobby without an ad; the second check shows the video only if it is ready by
		// then.
		if (!m_addmob_rewardBasedVideo.IsLoaded()) {
			RequestAddMobRewardBasedVideo();
			m_bAdMobReward = true;
		}
		
		if (m_addmob_rewardBasedVideo.IsLoaded()) {
			m_addmob_rewardBasedVideo.Show();
		}
	}
	
	private void RequestAddMobRewardBasedVideo()
	{
		// The same Android unit ID field is used on every platform.
		string addmob_adUnitId = m_addmob_android_reward_id;

		AdRequest request = new AdRequest.Builder().Build ();
		m_addmob_rewardBasedVideo.LoadAd (request, addmob_adUnitId);
	}
	
	void UpdateAdMobReward()
	{
		if ( !m_bAdMobReward ) {
			return;
		}
		
		// The flag is cleared first so the lobby load, save and server report run once.
		m_bAdMobReward = false;
		Application.LoadLevel("Lobby");
		DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
		DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
		
		string strURL = "http://game-server.example/l4dfps/updateADS.php?id=" + DataManager.Instance.GetIdentifier() + "&type=9";
		PHP.Instance.SendPacket(strURL, true);
	}

	void UpdateAdMobInter()
	{
		if ( !m_bAdMobinterstitial ) {
			return;
		}
		
		m_bAdMobinterstitial = false;
		Application.LoadLevel("Lobby");
		
		string strURL = "http://game-server.example/l4dfps/updateinterADS.php?id=" + DataManager.Instance.GetIdentifier();
		PHP.Instance.SendPacket(strURL, true);
	}

	public void OnShowAdMobInterstitialAd()
	{
		// Without a loaded ad, the flag sends the player to the lobby next frame, and a fresh
		// interstitial is requested.
		if ( !m_admob_interstitialAd.IsLoaded()) {
			m_bAdMobinterstitial = true;
			m_admob_interstitialAd.Destroy();
			RequestAdMobInterstitialAd();
			return;
		}
		m_admob_interstitialAd.Show();
	}

	/// <summary>
	/// Each request creates a new InterstitialAd and subscribes the close handler on it.
	/// </summary>
	private void RequestAdMobInterstitialAd()
	{
		string admob_adUnitId = m_admob_android_interstitial_id;
		m_admob_interstitialAd = new InterstitialAd(admob_adUnitId);
		AdRequest request = new AdRequest.Builder().Build ();
		m_admob_interstitialAd.LoadAd(request);
		m_admob_interstitialAd.OnAdClosed += HandleOnInterstitialAdClosed;
	}

	
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
	}
	
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
	}
	
	/// <summary>
	/// Requests the next reward video as soon as one closes.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		RequestAddMobRewardBasedVideo();
	}
		

	/// <summary>
	/// Setting the flag lets the next UpdateAdMobReward save and load the lobby.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		m_bAdMobReward = true;
	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
	}		
	
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}

	/// <summary>
	/// After the interstitial closes, it is replaced with a fresh request and the flag sends the
	/// player to the lobby.
	/// </summary>
	public void HandleOnInterstitialAdClosed(object sender, EventArgs args)
	{
		m_admob_interstitialAd.Destroy();
		RequestAdMobInterstitialAd();
		m_bAdMobinterstitial = true;
	}
}
