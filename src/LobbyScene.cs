/*
 * Runs the game's lobby scene. Awake starts Unity Ads and, when no static store controller exists
 * yet, in-app purchasing. Start sets up AdMob, then either loads the saved account or creates and
 * saves a new one, resets the lobby UI and daily or monthly counters, and starts the title music.
 * Each frame, Update first runs a cheat check; once that check trips, every other per-frame update
 * stops for good. Otherwise Update polls the map pointer, account info, recover timers,
 * notifications, message box, random-box effect, server replies, options and ad state. The account
 * lives in DataManager.Instance and is shared by all these steps. Server replies are read by
 * polling flags on PHP.Instance rather than through callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using System;
using System.Security.Cryptography;

using GoogleMobileAds;
using GoogleMobileAds.Api;

using UnityEngine.Purchasing;

public partial class LobbyScene : MonoBehaviour, IStoreListener
{
    /* In-app Purchase */
    public const string productID1 = "com.fenvetix.l4dfps.bit01";
    /// <summary>
    /// In-app product identifier strings numbered 01 to 06. They are public constants, so they can
    /// be referred to by name from the purchasing setup.
    /// </summary>
    public const string productID2 = "com.fenvetix.l4dfps.bit02";
    public const string productID3 = "com.fenvetix.l4dfps.bit03";
    public const string productID4 = "com.fenvetix.l4dfps.bit04";
    public const string productID5 = "com.fenvetix.l4dfps.bit05";
    public const string productID6 = "com.fenvetix.l4dfps.bit06";

    /// <summary>
    /// The four lobby player character objects, one per selectable character slot.
    /// </summary>
    public GameObject m_objPlayer_01;
    public GameObject m_objPlayer_02;
    public GameObject m_objPlayer_03;
    public GameObject m_objPlayer_04;
    /// <summary>
    /// The default lobby spot for the character and the spot it moves to while the character info
    /// popup is open. Both share z = -50.
    /// </summary>
    Vector3 m_vecLobbyCharDefaultPos = new Vector3(-370.0f, -230.0f, -50.0f);
    Vector3 m_vecPopupInfoCharPos = new Vector3(-170.0f, -150.0f, -50.0f);
    Vector3 m_vecPrvCharScale;

    /// <summary>
    /// Four lobby positions spaced 240 units apart along x (-360, -120, 120, 360), all at y = -210
    /// and z = -50.
    /// </summary>
    Vector3 m_vecLobbyCharPos01 = new Vector3(-360.0f, -210.0f, -50.0f);
    Vector3 m_vecLobbyCharPos02 = new Vector3(-120.0f, -210.0f, -50.0f);
    Vector3 m_vecLobbyCharPos03 = new Vector3(120.0f, -210.0f, -50.0f);
    Vector3 m_vecLobbyCharPos04 = new Vector3(360.0f, -210.0f, -50.0f);

    /// <summary>
    /// Menu panels for the five lobby tabs, each paired with the tab button of the same name below.
    /// </summary>
    public GameObject m_menuWorld;
    public GameObject m_menuOverview;
    public GameObject m_menuInventory;
    public GameObject m_menuCharacter;
    public GameObject m_menuStore;

    public UIButton m_ibWorldBtn;
    public UIButton m_ibOverviewBtn;
    public UIButton m_ibInventoryBtn;
    public UIButton m_ibCharacterBtn;
    public UIButton m_ibStoreBtn;

    /* Account Info */
    LOBBY_STATUS m_eLobbyStatus;

    public UISprite m_sprPicture;
    public UISlider m_sldExp;
    public UILabel m_lbName;
    public UILabel m_lbLevel;
    public UILabel m_lbGold;
    public UILabel m_lbCash;
    public UILabel m_lbStamina;
    public UILabel m_lbStaminaRecover;
    public UILabel m_lbFreeGoldCharge;
    public UILabel m_lbFreeCashCharge;
    public UILabel m_lbFreeStatminaCharge;

    public GameObject m_objRankRegistration;
    public UIInput m_ipRankNameReg;
    public UILabel m_lbRankNameMessage;
    public UILabel m_lbRankName;
    public UILabel m_lbRankButtonText;
    /// <summary>
    /// Holds the name typed for rank registration. It is written to the account only when the
    /// server replies RECV_RANK_REGISTRATION_ACK in UpdateNetwork.
    /// </summary>
    string m_strRankName;

    /* Map Pointer */
    public UISprite m_sprMapPointer;
    public GameObject m_objMapPreviewPopup;
    public UISprite m_sprPreviewMap;
    public UIButton m_ibGameStart;
    public UIButton m_ibPreviewClose;

    public UILabel m_lbGameMapName;
    public UILabel m_lbGameInfo;
    public UILabel m_lbGameMode;
    public UILabel m_lbGameStart;

    public UIToggle m_tgItemDrop;
    public UILabel m_lbItemDrop;

    public UIToggle m_tgItemDropInfinity;
    public UILabel m_lbItemDropInfinity;


    /// <summary>
    /// Five stage buttons and five stage name labels, index-aligned.
    /// </summary>
    public UIButton[] m_ibStage = new UIButton[5];
    public UILabel[] m_lbStageName = new UILabel[5];
    float m_fMapPointerPosCount;

    bool m_bEnableMapPreview;
    /// <summary>
    /// Stage and day selection both start at 1, so they are one-based. The five-element day arrays
    /// below are indexed from 0.
    /// </summary>
    int m_nStage = 1;
    int m_nDay = 1;
    int m_nClearDay;
    bool m_bPressDayButton;

    public UIButton[] m_ibDay = new UIButton[5];
    public UILabel[] m_lbDay = new UILabel[5];
    public UILabel[] m_lbDayClear = new UILabel[5];
    public UISprite[] m_sprDayOutline = new UISprite[5];

    /* Infinite */
    public GameObject m_objInfinite;
    public GameObject m_objStoryMode;
    public GameObject m_objInfinityMode;
    public GameObject m_obRankingMode;

    public UISprite m_sprWorldmapBG;
    public UIButton m_ibStoryMode;
    public UIButton m_ibInfinite;
    public UIButton m_ibRanking;
    public UILabel m_lbStoryMode;
    public UILabel m_lbInfinityMode;
    public UILabel m_lbInfinityStart;
    public UILabel m_lbRanking;

    public GameObject m_objRankListGrid;

    /* OverView */
    public GameObject m_objOverview;
    public GameObject m_objOverviewPopup;
    public UILabel m_lbExp01;
    public UILabel m_lbExp02;
    public UILabel m_lbDps01;
    public UILabel m_lbDps02;
    public UILabel m_lbHealth01;
    public UILabel m_lbHealth02;

    public UISprite m_sprPistol;
    public UISprite m_sprPrimary;
    public UISprite m_sprBackup;

    public UILabel m_lbPistolLv;
    public UILabel m_lbPrimaryWeaponLv;
    public UILabel m_lbBackupWeaponLv;

    public UILabel m_lbPistolDur;
    public UILabel m_lbPrimaryWeaponDur;
    public UILabel m_lbBackupWeaponDur;

    public UILabel m_lbPistolState;
    public UILabel m_lbPrimaryWeaponState;
    public UILabel m_lbBackupWeaponState;

    public UISprite m_sprOverviewWeapon;
    public UILabel m_lbOverviewWeaponName;
    public UILabel m_lbOverviewWeaponLv;
    public UILabel m_lbOverviewWeaponDur;
    public UILabel m_lbOverviewWeaponState;

    public UILabel m_lbADRepairText;
    public UILabel m_lbRepairButton;
    public UILabel m_lbADRepairButton;
    public UILabel m_lbRepairClose;
    public UILabel m_lbRepairCost;
    int m_nRepairCost;

    /* Inventory */
    public GameObject m_objInvenItemEquipInfo;
    public GameObject m_objInvenItemList;
    public GameObject m_objInventoryWeaponInfoPopup;
    public GameObject m_objInventoryItemInfoPopup;
    public GameObject m_objInvenItemGrid;

    public UISprite m_sprInvenPistol;
    public UISprite m_sprInvenPrimary;
    public UISprite m_sprInvenBackup;
    public UILabel m_lbInvenPistolLv;
    public UILabel m_lbInvenPrimaryLv;
    public UILabel m_lbInvenBackupLv;
    public UILabel m_lbInvenPistolDur;
    public UILabel m_lbInvenPrimaryDur;
    public UILabel m_lbInvenBackupDur;
    public UILabel m_lbInvenPistolState;
    public UILabel m_lbInvenPrimaryState;
    public UILabel m_lbInvenBackupState;

    public UISprite m_sprInvenWeapon;
    public UILabel m_lbInvenWeaponName;
    public UILabel m_lbInvenWeaponLv;
    public UILabel m_lbInvenWeaponDur;
    public UILabel m_lbInvenWeaponState;
    public UILabel m_lbEnchatCostGold;
    public UILabel m_lbEnchatCostCash;
    public UILabel m_lbEnchatCostMat;
    public UISprite m_sprEnachantMat;
    public UILabel m_lbEnchantAddMat;
    public UILabel m_lbEnchantGoldRate;
    public UILabel m_lbEnchantCashRate;
    public UILabel m_lbEnchantClose;
    public UILabel m_lbInvenClose;

    public UISprite m_sprInvenItem;
    public UILabel m_lbInvenItemName;
    public UILabel m_lbInvenItemStack;
    public UILabel m_lbInvenItemState;
    public UILabel m_lbInvenItemEquip;
    public UILabel m_lbInvenItemClose;

    /// <summary>
    /// Three item slots. The picture, name and stack-count arrays share the same index.
    /// </summary>
    public UISprite[] m_sprItemSlotPic = new UISprite[3];
    public UILabel[] m_lbItemSlotName = new UILabel[3];
    public UILabel[] m_lbItemSlotStacks = new UILabel[3];

    /// <summary>
    /// IDs kept between opening an inventory popup and acting on it: the weapon being enchanted,
    /// the selected item, and the slot it goes into.
    /// </summary>
    int m_nEnchantID;
    int m_nInvenSelectItemID;
    int m_nSelectedSlot;

    /* Character */
    public GameObject m_objCharacterMenu;
    public GameObject m_objCharacterPopupInfo;

    public UISprite m_sprSelectedChar01;
    public UISprite m_sprSelectedChar02;
    public UISprite m_sprSelectedChar03;
    public UISprite m_sprSelectedChar04;
    public UILabel m_lbCharacterPopup_Name;
    public UILabel m_lbCharacterPopup_Info;
    public UILabel m_lbSelectButtonText;
    public UISprite m_sprUnlockMoneyIcon;
    
    /* StoreItem */
    int m_nSelectCharacter;
    /// <summary>
    /// Derived in InitVariable as the selected slot plus 1001. For example, slot 0 gives 1001 and
    /// slot 3 gives 1004.
    /// </summary>
    int m_nCharacterID;

    public GameObject m_objStoreWeaponList;
    /// <summary>
    /// The store weapon list starts out shown.
    /// </summary>
    bool m_bStoreWeponListEnable = true;

    int m_nBuyWeaponID;
    string m_addmob_appId;
    string m_addmob_ios_reward_id;
    /// <summary>
    /// The Android reward unit id is set here. The AdMob app id is set in InitGoogleAdModADS.
    /// </summary>
    string m_addmob_android_reward_id = "YOUR_ADMOB_REWARD_AD_UNIT_ID";
    RewardBasedVideoAd m_addmob_rewardBasedVideo;
    bool m_bAdMobReward;

    string m_admob_ios_interstitial_id;
    string m_admob_android_interstitial_id = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    /// <summary>
    /// The interstitial object. OnDestroy unhooks its OnAdClosed handler, so it must exist by the
    /// time the scene is destroyed.
    /// </summary>
    InterstitialAd m_admob_interstitialAd;
    bool m_bAdMobinterstitial;

    public GameObject m_objStoreTabRandomBox;
    public GameObject m_objStoreTabBuyGold;
    public GameObject m_objStoreTabBuyCash;
    public GameObject m_objStoreWeaponPopup;

    public UIButton m_ibRandomBoxTab;
    public UIButton m_ibBuyGoldTab;
    public UIButton m_ibBuyCashTab;

    public UILabel m_lbStoreWeaponName;
    public UILabel m_lbStoreWeaponPrice;
    public UILabel m_lbStoreWeaponState;
    public UISprite m_sprStoreWeaponPic;
    public UISprite m_sprStoreWeaponMoney;


    /// <summary>
    /// The monthly attendance board has 28 buttons, indexed 0 to 27. The account's
    /// m_nAttendanceCount says how many of them, counted from index 0, are already checked.
    /// </summary>
    public UIButton[] m_btnAttendance = new UIButton[28];
    /// <summary>
    /// Shared buffer for localized text that is passed to SetMessageBox.
    /// </summary>
    string m_strMessage = string.Empty;

    /* Buy RandomItem */
    BUY_ITEM m_eBuyItemType;
    public GameObject m_objBuyRandomItem;
    public UISprite m_sprBuyItemEffect;
    public UISprite m_sprBuyItemPic;
    public UILabel m_lbBuyItemName;
    public UILabel m_lbBuyItemComment;
    public UILabel m_lbBuyItemClose;

    /* IAP */
     static IStoreController m_StoreController;          // The Unity Purchasing system.
     /// <summary>
     /// These are static, so they outlive a single lobby instance. Awake calls InitializePurchasing
     /// only while m_StoreController is null, and OnDestroy sets it back to null so the next lobby
     /// instance initializes purchasing again.
     /// </summary>
     static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Generic consumable, non-consumable and subscription product keys and store names, kept
    /// beside the real product IDs above.
    /// </summary>
    static string kProductIDConsumable = "consumable";
    static string kProductIDNonConsumable = "nonconsumable";
    static string kProductIDSubscription = "subscription";
    static string kProductNameAppleConsumable = "com.unity3d.test.services.purchasing.consumable";
    static string kProductNameAppleNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";
    static string kProductNameAppleSubscription = "com.unity3d.test.services.purchasing.subscription";
    static string kProductNameGooglePlayConsumable = "com.unity3d.test.services.purchasing.consumable";
    static string kProductNameGooglePlayNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";
    static string kProductNameGooglePlaySubscription = "com.unity3d.test.services.purchasing.subscription";

    /* Option */
    public GameObject m_objOptionMenu;

    public UILabel m_lbSoundOption;
    public UILabel m_lbMusicOption;
    public UILabel m_lbLanguageOption;
    public UILabel m_lbGraphicsOption;
    public UILabel m_lbControllerSetup;
    public UILabel m_lbEasyControl;
    public UILabel m_lbNormalControl;
    public UILabel m_lbSensitive;

    public UIToggle m_tgEasyControl;
    public UIToggle m_tgNormalControl;
    public UISlider m_sldSensitive;

    /// <summary>
    /// Gates UpdateOption. While this is false, the toggles and slider are not read back into the
    /// account.
    /// </summary>
    bool m_bOptionMenu;

    /* Random Box Recover */
    DateTime m_tRandomBoxTime;
    /// <summary>
    /// The time the random-box ad was last used, copied from the account in InitNotify, plus a flag
    /// for whether it is ready again.
    /// </summary>
    int m_nRandomBoxRecoverTime;
    string m_strRandomBoxRecoverTime = string.Empty;
    bool m_bRandomBoxRecover;
    bool m_bRandomBoxNotifyBlink;
    public UIButton m_ibRadomBox_AD;
    public UILabel m_lbRandomBox_Time;

    public UISprite m_sprRadomBoxNotify_Title;
    public UISprite m_sprRadomBoxNotify_Sub;
    public UISprite m_sprRadomBoxNotify_Button;

    /* AddCash Recover */
    DateTime m_tAddCashTime;
    int m_nAddCashRecoverTime;
    string m_strAddCashRecoverTime = string.Empty;
    bool m_bAddCashRecover;
    /// <summary>
    /// How long a recover-time label has been shown. InitNotify resets it to zero with the label
    /// hidden.
    /// </summary>
    float m_fAddCashRecoverViewTime;
    public UILabel m_lbAddCash_Time;

    /* AddGold Recover */
    DateTime m_tAddGoldTime;
    int m_nAddGoldRecoverTime;
    string m_strAddGoldRecoverTime = string.Empty;
    bool m_bAddGoldRecover;
    float m_fAddGoldRecoverViewTime;
    public UILabel m_lbAddGold_Time;

    /* Stamina Recover */
    string m_strStaminaRecoverTime = string.Empty;
    /// <summary>
    /// Copied from the account in Start, before any lobby state is set.
    /// </summary>
    DateTime m_tStaminaUsedTime;
    int m_nStaminaRecoverTime;

    /* Attendance */
    public GameObject m_objAttendance;

    public UILabel m_lbAttendance;
    public UILabel m_lbAttendanceCheck;
    public UILabel m_lbAttendanceReward2X;
    public UILabel m_lbAttendanceClose;

    /// <summary>
    /// Whether the attendance panel is open. InitAttendance starts it closed.
    /// </summary>
    bool m_bEnableAttendance;

    public UISprite m_sprAttendanceNew;
    public UISprite m_sprAttendCheckNew;
    public UISprite m_sprAttendRewardNew;
    bool m_bAttendanceNotifyBlink;
    bool m_bAttendCheckNotifyBlink;
    bool m_bAttendRewardNotifyBlink;

    public UIButton m_btnAttendanceCheck;
    public UIButton m_btnAttendanceReward;

    /* MessageBox */
    public GameObject m_objMessageBox;
    public UIButton m_ibMessageNo;
    public UIButton m_ibMessageYes;
    public UIButton m_ibMessageOK;
    public UILabel m_lbMessage;

    MessageBoxType m_eMessagBoxType;
    MESSAGE_TYPE m_eMessageType;
    /// <summary>
    /// Added to by UpdateMessageBox while an OK-type box shows its text. Past 2 seconds, the box
    /// closes itself.
    /// </summary>
    float m_fMessageTime;
    /* Loading */
    public GameObject m_objLoading;

    /// <summary>
    /// The reward granted by the next ad defaults to gold. Callers such as the cheat check pass a
    /// different type.
    /// </summary>
    ADS_REWARD m_eADS_RewardType = ADS_REWARD.e_GOLD;

    /* Refresh Account Info */
    bool m_bRefreshAccountInfo = true;

    /// <summary>
    /// Display options for Unity Ads. Awake attaches the result callback before any ad can be
    /// shown.
    /// </summary>
    ShowOptions m_cShowOptions = new ShowOptions();
    /// <summary>
    /// Timer for the cheat check, which runs about every 2 seconds. Once m_bCheatUser is set,
    /// nothing in this class clears it.
    /// </summary>
    float m_fCheatTime;
    bool m_bCheatUser;
    DateTime m_tTestToday;
    /* Audio */
    AudioClip m_acBGM;

    /// <summary>
    /// Awake runs before Start, so ads and purchasing begin initializing before the account is
    /// loaded.
    /// </summary>
    private void Awake()
    {
        // The second argument, false, turns Unity Ads test mode off.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        m_cShowOptions.resultCallback = OnAdsShowResultCallBack;

        // Avoids initializing purchasing twice while a controller from an earlier lobby instance
        // still exists.
        if(m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    void Start()
    {
        // ADMob 초기화
        InitGoogleAdModADS();

        // The device identifier is stored in DataManager. A new account also records it as its own
        // id.
        string strIdentifier = SystemInfo.deviceUniqueIdentifier;
        DataManager.Instance.SetIdentifier(strIdentifier);

        InitGraphicsOption();

        /* 계정 정보 뎃이터 초기화  */
        if (DataManager.Instance.GetSaveData().IsHaveFile(SAVE.FILE))
        {
            // An existing save file replaces the in-memory account.
            DataManager.Instance.SetAccount(DataManager.Instance.GetSaveData().LoadGameData<SaveData>(SAVE.FILE).GetAccount());

            // The launch counter goes down by one per launch with a save, and is clamped so it
            // never drops below 0. For example, 1 becomes 0, and 0 goes to -1 and is clamped back
            // to 0. isUpdateCheatCheck uses this counter to pick its limits.
            DataManager.Instance.GetAccount().m_nCount--;
            if (DataManager.Instance.GetAccount().m_nCount <= 0)
            {
                DataManager.Instance.GetAccount().m_nCount = 0;
            }
        }
        else
        {
            // New account: stamp it with the device id and save it at once, so the next launch
            // takes the load branch.
            DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier = strIdentifier;

            // 파일이 없을 경우 저장한다.
            DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
            DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
        }

        // Copied after the account is settled, so it reflects either the loaded save or the new
        // account.
        m_tStaminaUsedTime = DataManager.Instance.GetAccount().m_tStaminaUsedTime;

        // The lobby opens on the world map with the map preview closed, and only then runs
        // InitVariable.
        SetLobbyStatus(LOBBY_STATUS.e_WORLDMAP);

        EnableMapPreview(false, 0);
        InitVariable();

        // The profile picture follows the character slot saved in the account.
        SetPicture(DataManager.Instance.GetAccount().m_nCharSelectSlot);

        // The title music loops while in the lobby. Game state and mode are reset to LOBBY and
        // STORY each time the lobby starts.
        m_acBGM = SoundManager.Instance.LoadAudioClip("Music/bgm_title");
        SoundManager.Instance.PlayAudioClip(m_acBGM, true);
        DataManager.Instance.m_nGameState = GameState.LOBBY;
        DataManager.Instance.m_nGameMode = GameMode.STORY;
    }

    /// <summary>
    /// Initializes the Google Mobile Ads SDK and hooks every reward-video event to a handler in
    /// this class. It then requests a reward video and an interstitial so both are loading before
    /// the user asks for one.
    /// </summary>
    void InitGoogleAdModADS()
    {
        m_addmob_appId = "YOUR_ADMOB_APP_ID";

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(m_addmob_appId);
        // RewardBasedVideoAd is a single shared instance. That is why OnDestroy must remove these
        // exact handlers; otherwise the next lobby instance would add a second set.
        m_addmob_rewardBasedVideo = RewardBasedVideoAd.Instance;

        m_addmob_rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        m_addmob_rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        m_addmob_rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        m_addmob_rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        m_addmob_rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        m_addmob_rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        m_addmob_rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        RequestAddMobRewardBasedVideo();
        RequestAdMobInterstitialAd();
    }

    /// <summary>
    /// Removes the reward-video handlers added in InitGoogleAdModADS and the interstitial close
    /// handler. It uses both ad objects directly, so it relies on Start having created them.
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
        // Clears the static controller so that Awake in the next lobby instance sets up purchasing
        // again.
        m_StoreController = null;
    }
    /// <summary>
    /// Resets per-visit lobby state. The item drop rate returns to 1 and the free-charge, stamina
    /// and loading labels are hidden. The sub-initializers follow; InitTodayTopRank runs last and
    /// may save the account.
    /// </summary>
    void InitVariable()
    {
        m_bRefreshAccountInfo = true;
        m_lbStaminaRecover.enabled = false;
        DataManager.Instance.m_nItemDropRate = 1;
        // Character IDs start at 1001 for slot 0.
        m_nCharacterID = DataManager.Instance.GetAccount().m_nCharSelectSlot + 1001;     //1001에서 시작
        m_lbFreeGoldCharge.enabled = false;
        m_lbFreeCashCharge.enabled = false;
        m_lbFreeStatminaCharge.enabled = false;

        m_objLoading.SetActive(false);
        m_objRankRegistration.SetActive(false);

        InitOptionMenu();
        InitMessageBox();
        InitAttendance();
        InitNotify();
        InitRandomBoxItem();

        InitTodayTopRank();
    }

    void InitOptionMenu()
    {
        m_bOptionMenu = false;
        m_objOptionMenu.SetActive(false);
    }

    /// <summary>
    /// Hides the message box and all three of its buttons. SetMessageBox later turns on only the
    /// ones a given box type needs.
    /// </summary>
    void InitMessageBox()
    {
        m_objMessageBox.SetActive(false);
        m_ibMessageNo.gameObject.SetActive(false);
        m_ibMessageYes.gameObject.SetActive(false);
        m_ibMessageOK.gameObject.SetActive(false);
        m_lbMessage.enabled = false;
    }

    void InitRandomBoxItem()
    {
        m_objBuyRandomItem.SetActive(false);
    }

    /// <summary>
    /// Comparing "yyyy/MM" strings resets the attendance count whenever the year or month differs
    /// from the last check-in. For example, a check-in on any day of the previous month brings the
    /// count back to 0, so the board restarts each month.
    /// </summary>
    void InitAttendance()
    {
        DateTime tTodayDate = DateTime.Now;
        DateTime tAttendanceDate = DataManager.Instance.GetAccount().m_tAttendanceDate;
        string strToday = tTodayDate.ToString("yyyy/MM");
        string strAttendance = tAttendanceDate.ToString("yyyy/MM");
        if (strToday != strAttendance)
        {
            DataManager.Instance.GetAccount().m_nAttendanceCount = 0;
        }

        // Each of the 28 buttons initializes its AttendanceButton component before any check mark
        // is set.
        for (int nCount = 0; nCount < 28; ++nCount)
        {
            m_btnAttendance[nCount].GetComponent<AttendanceButton>().InitComponent();
        }

        m_bEnableAttendance = false;
        m_objAttendance.SetActive(m_bEnableAttendance);
        // Every button starts disabled and unchecked. The loop below then re-checks the ones
        // already earned.
        for (int nCount = 0; nCount < 28; ++nCount)
        {
            m_btnAttendance[nCount].isEnabled = false;
            m_btnAttendance[nCount].GetComponent<AttendanceButton>().SetAttendanceCheck(false);
        }

        m_btnAttendanceCheck.isEnabled = false;
        // The 2x reward button and its marker show only while the account still has a pending 2x
        // reward. The day-change block below can clear that flag.
        m_btnAttendanceReward.isEnabled = DataManager.Instance.GetAccount().m_bAttendanceReward2X;
        m_sprAttendRewardNew.enabled = DataManager.Instance.GetAccount().m_bAttendanceReward2X;

        m_sprAttendanceNew.enabled = DataManager.Instance.GetAccount().m_bAttendanceReward2X;
        m_sprAttendCheckNew.enabled = false;

        // Marks the first count buttons as checked. For example, a count of 3 checks indices 0, 1
        // and 2.
        for (int nCount = 0; nCount < DataManager.Instance.GetAccount().m_nAttendanceCount; ++nCount)
        {
            m_btnAttendance[nCount].GetComponent<AttendanceButton>().SetAttendanceCheck(true);
        }

        // On a new day the next unchecked button (index = count) becomes clickable and the pending
        // 2x reward flag is cleared, so a 2x reward not taken on its day is lost. After 28
        // check-ins the board has no next button.
        if (tTodayDate.ToString("yyyy/MM/dd") != tAttendanceDate.ToString("yyyy/MM/dd"))
        {
            if (DataManager.Instance.GetAccount().m_nAttendanceCount < 28)
                m_btnAttendance[DataManager.Instance.GetAccount().m_nAttendanceCount].isEnabled = true;
            m_btnAttendanceCheck.isEnabled = true;
            m_sprAttendanceNew.enabled = true;
            m_sprAttendCheckNew.enabled = true;
            m_sprAttendRewardNew.enabled = false;
            DataManager.Instance.GetAccount().m_bAttendanceReward2X = false;
        }
    }

    /// <summary>
    /// Copies the last-use times for the random box, free cash and free gold from the account. All
    /// three indicators start hidden and all three recover flags start false.
    /// </summary>
    void InitNotify()
    {
        // Random Box Notify
        m_tRandomBoxTime = DataManager.Instance.GetAccount().m_tRandomBoxTime;

        m_ibRadomBox_AD.isEnabled = false;
        m_sprRadomBoxNotify_Title.enabled = false;
        m_sprRadomBoxNotify_Sub.enabled = false;
        m_sprRadomBoxNotify_Button.enabled = false;
        m_bRandomBoxRecover = false;

        // Add Cash Notify
        m_tAddCashTime = DataManager.Instance.GetAccount().m_tAddCashTime;

        m_lbAddCash_Time.enabled = false;
        m_bAddCashRecover = false;
        m_fAddCashRecoverViewTime = 0.0f;

        // Add Gold Notify
        m_tAddGoldTime = DataManager.Instance.GetAccount().m_tAddGoldTime;

        m_lbAddGold_Time.enabled = false;
        m_bAddGoldRecover = false;
        m_fAddGoldRecoverViewTime = 0.0f;
    }

    /// <summary>
    /// Clears the daily ranking stats (score, kills, time) when the stored rank date is not today.
    /// It then stamps today and saves at once, so a restart on the same day does not clear them
    /// again.
    /// </summary>
    void InitTodayTopRank()
    {
        string strToday = DateTime.Now.ToString("yyyy/MM/dd");
        string strRankTime = DataManager.Instance.GetAccount().m_tRankTime.ToString("yyyy/MM/dd");
        if (strToday != strRankTime)
        {
            DataManager.Instance.GetAccount().m_nScore = 0;
            DataManager.Instance.GetAccount().m_nKills = 0;
            DataManager.Instance.GetAccount().m_nTime = 0;
            DataManager.Instance.GetAccount().m_tRankTime = DateTime.Now;

            DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
            DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
        }
    }

    /// <summary>
    /// Formats with thousands separators, for example 1234567 becomes "1,234,567" and -1234 becomes
    /// "-1,234". The separator comes from the current culture. Zero is handled first because the
    /// "#,###" pattern produces an empty string for 0.
    /// </summary>
    private string GetThousandCommaText(int nNumber)
    {
        if (nNumber == 0)
        {
            return "0";
        }

        return string.Format("{0:#,###}", nNumber);
    }

    /// <summary>
    /// Order matters: the cheat check runs first and can freeze everything else. Server replies are
    /// handled after the message box update, so a box opened from a reply starts timing on the next
    /// frame.
    /// </summary>
    void Update()
    {
        // When this returns true, no other lobby update runs again in this scene.
        if (isUpdateCheatCheck() == true)
        {
                return;
        }

        UpdateMapPointer();

        UpdateAccountInfo();
        UpdateRecover();
        UpdateNotify();

        UpdateMessageBox();
        UpdateRandomItemBoxEffect();

        UpdateNetwork();
        UpdateOption();

        UpdateAdMobReward();
        UpdateAdMobInter();

    }

    /// <summary>
    /// Every time the accumulated time passes 2 seconds, checks the account's currency. With a
    /// launch counter of 998 or more, the limits are gold 100000, cash 10000 and free cash 5000. At
    /// 997 or less, they are 1000000, 80000 and 80000. For example, a count of 500 with 150000 gold
    /// is not flagged, but a count of 998 with the same gold is.
    /// </summary>
    bool isUpdateCheatCheck()
    {
        m_fCheatTime += Time.deltaTime;
        if (m_fCheatTime > 2.0f)
        {
            m_fCheatTime = 0.0f;

            if (m_bCheatUser == false)
            {
                if (DataManager.Instance.GetAccount().m_nCount >= 998) // 998번 이상 접속시 검사 시작
                {
                    if ((DataManager.Instance.GetAccount().GetGold() > 100000) || (DataManager.Instance.GetAccount().GetCash() > 10000) || (DataManager.Instance.GetAccount().GetFreeCash() > 5000))
                    { 
                        m_bCheatUser = true;
                        // Going over a limit sets the permanent flag and shows a reward video with
                        // the warning reward type.
                        OnClickAddMobShowRewardVideo(ADS_REWARD.e_WARNING);
                    }
                }
                else if (DataManager.Instance.GetAccount().m_nCount <= 997)
                {
                    if ((DataManager.Instance.GetAccount().GetGold() > 1000000) || (DataManager.Instance.GetAccount().GetCash() > 80000) || (DataManager.Instance.GetAccount().GetFreeCash() > 80000))
                    {
                        m_bCheatUser = true;
                        OnClickAddMobShowRewardVideo(ADS_REWARD.e_WARNING);
                    }
                }
            }
        }

        return m_bCheatUser;
    }

    /// <summary>
    /// Copies the option controls into the account every frame while the option menu is open. If
    /// both control toggles are on, normal control (1) wins because it is written last.
    /// </summary>
    void UpdateOption()
    {
        if (m_bOptionMenu == false)
        {
            return;
        }

        if (m_tgEasyControl.value == true)
        {
            DataManager.Instance.GetAccount().m_nController = 0;
        }

        if (m_tgNormalControl.value == true)
        {
            DataManager.Instance.GetAccount().m_nController = 1;
        }

        DataManager.Instance.GetAccount().m_fControlSensitive = m_sldSensitive.value;

        // The slider value is shown as a truncated percentage. For example, 0.456 displays as 45.
        int nSensitive = (int)(DataManager.Instance.GetAccount().m_fControlSensitive * 100);

        // Text entry 1506 is read from the Korean table when the language option is Korean, and
        // from the default table otherwise.
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbSensitive.text = DataManager.Instance.GetTextData().GetComment_kr(1506) + "  ( " + nSensitive.ToString() + " )";
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbSensitive.text = DataManager.Instance.GetTextData().GetComment(1506) + "  ( " + nSensitive.ToString() + " )";
        }
    }

    /// <summary>
    /// The no-answer flag is handled on its own, before the completion check. It hides the loading
    /// indicator and shows message 2001 in an OK box, which closes itself after 2 seconds.
    /// </summary>
    void UpdateNetwork()
    {
        if (PHP.Instance.m_bNoAnswer == true)
        {
            PHP.Instance.m_bNoAnswer = false;
            m_objLoading.SetActive(false);
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(2001);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(2001);
            }
            SetMessageBox(true, MessageBoxType.e_OK, m_strMessage, MESSAGE_TYPE.e_None);
        }

        // Each completed reply is handled once: the flag is cleared before switching on the
        // message ID.
        if (PHP.Instance.m_bRecvComplete == false)
        {
            return;
        }

        PHP.Instance.m_bRecvComplete = false;

        switch (PHP.Instance.m_nMsgID)
        {
            // A rank list reply hides the loading indicator and rebuilds the ranking grid.
            case Protocol.RECV_RANK_ACK:  // UpdateMaxScorerecord
                m_objLoading.SetActive(false);
                m_objRankListGrid.GetComponent<RankUserAddList>().SetRankUserList();
                break;
            // RECV_RANK_UPDATE_ACK does not finish the exchange; it sends a follow-up list request, so the
            // loading indicator is turned on and stays on until a later reply hides it.
            case Protocol.RECV_RANK_UPDATE_ACK:  // SelectRank More
                m_objLoading.SetActive(true);
                string strID = DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier;
                int nOption = (int)DataManager.Instance.m_eRankType;

                // The follow-up list request sends the device id and the rank type as an integer
                // option.
                string strURL = "http://rank.example/l4dfps/readRankList.php?" +
                             "id=" + strID +
                             "&option=" + nOption;
                PHP.Instance.SendPacket(strURL, false);
                break;
            case Protocol.RECV_RANK_REGISTRATION_ACK:  //Resistration
                m_objLoading.SetActive(false);
                // The rank name is saved locally only after the server confirms registration with
                // RECV_RANK_REGISTRATION_ACK.
                DataManager.Instance.GetAccount().SetName(m_strRankName);
                m_lbRankName.text = m_strRankName;
                DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
                DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
                break;
            // A rejected registration hides the loading indicator and reopens the registration
            // panel with message 2003, so the user can try another name.
            case Protocol.RECV_RANK_REGISTRATION_NAK:
                m_objLoading.SetActive(false);
                m_objRankRegistration.SetActive(true);
                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                {
                    m_lbRankNameMessage.text = DataManager.Instance.GetTextData().GetComment_kr(2003);
                }
                else
                {
                    m_lbRankNameMessage.text = DataManager.Instance.GetTextData().GetComment(2003);
                }
                break;

        }

    }


    /// <summary>
    /// Only OK-type boxes close on their own. Yes/No boxes stay open until the user answers.
    /// </summary>
    void UpdateMessageBox()
    {
        if (m_eMessagBoxType == MessageBoxType.e_OK && m_lbMessage.enabled == true)
        {
            m_fMessageTime += Time.deltaTime;

            if (m_fMessageTime > 2.0f)
            {
                SetMessageBox(false, MessageBoxType.e_Disable, string.Empty, MESSAGE_TYPE.e_None);
            }
        }
    }

    /// <summary>
    /// Checking the sprite against false uses Unity's object-to-bool test, so a missing or
    /// destroyed effect sprite skips the rotation.
    /// </summary>
    void UpdateRandomItemBoxEffect()
    {
        if (m_sprBuyItemEffect == false)
        {
            return;
        }

        // Spins the effect around z at 100 degrees per second, whatever the frame rate.
        m_sprBuyItemEffect.transform.Rotate(new Vector3(0.0f, 0.0f, Time.deltaTime * 100.0f));
    }
}
