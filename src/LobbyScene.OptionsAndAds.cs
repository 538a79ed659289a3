/*
 * Runs the lobby's options panel, its shared message box, purchase confirmations, and rewarded and
 * interstitial ads. The options handlers read and write the account object held by DataManager and
 * update the labels. Changes persist only when something writes the save file, such as closing the
 * panel. SetMessageBox records which action is pending in m_eMessageType, and
 * OnPressMessageBoxButton later dispatches on it together with m_eBuyItemType and
 * m_nSelectCharacter. Ad requests store m_eADS_RewardType before or while showing a video, and
 * OnAdsShowResultCallBack pays out by that type. AdMob events only raise flags, which
 * UpdateAdMobReward and UpdateAdMobInter consume later.
 */
using UnityEngine;

using System.Security.Cryptography;


using System;

using UnityEngine.Purchasing;

using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

using GoogleMobileAds.Api;

public partial class LobbyScene : MonoBehaviour, IStoreListener
{
    public void OnPressOptionMenuButton()
    {
        m_bOptionMenu = true;
        m_objOptionMenu.SetActive(true);

        // The labels start at OFF and English and are overwritten only when the account says
        // otherwise. Any language other than Korean therefore shows English.
        m_lbSoundOption.text = "OFF";
        m_lbMusicOption.text = "OFF";
        m_lbLanguageOption.text = "English";

        if(DataManager.Instance.GetAccount().m_bSoundOption == true)
        {
            m_lbSoundOption.text = "ON";

        }

        if (DataManager.Instance.GetAccount().m_bMusicOption == true)
        {
            m_lbMusicOption.text = "ON";

        }

        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbLanguageOption.text = "한국어";
        }

        // The sensitivity is shown as a truncated whole percentage. For example, a stored 0.5
        // becomes 50 and 0.999 becomes 99. The slider below still gets the raw value.
        int nSetSensitivity = (int)(DataManager.Instance.GetAccount().m_fControlSensitive * 100.0f);

        m_sldSensitive.value = DataManager.Instance.GetAccount().m_fControlSensitive;

        // m_nController 0 selects easy control and 1 selects normal control. Any other value
        // leaves both toggles as they were.
        if(DataManager.Instance.GetAccount().m_nController == 0)
        {
            m_tgEasyControl.value = true;
            m_tgNormalControl.value = false;

        }
        else if (DataManager.Instance.GetAccount().m_nController == 1)
        {
            m_tgEasyControl.value = false;
            m_tgNormalControl.value = true;

        }

        // The graphics level maps to five labels. Values 0 to 3 have their own label, and every
        // other value, including anything above 3 or below 0, shows the highest label.
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            if (DataManager.Instance.GetAccount().m_nGraphics == 0)
            {
                m_lbGraphicsOption.text = "매우낮음";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 1)
            {
                m_lbGraphicsOption.text = "낮음";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 2)
            {
                m_lbGraphicsOption.text = "보통";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 3)
            {
                m_lbGraphicsOption.text = "높음";

            }
            else
            {
                m_lbGraphicsOption.text = "매우높음";

            }

            // Text ids 1503 to 1506 are read from the Korean or the default table depending on the
            // language. The sensitivity label gets the percentage appended, for example "  ( 50
            // )".
            m_lbControllerSetup.text    = DataManager.Instance.GetTextData().GetComment_kr(1503);
            m_lbEasyControl.text        = DataManager.Instance.GetTextData().GetComment_kr(1504);
            m_lbNormalControl.text      = DataManager.Instance.GetTextData().GetComment_kr(1505);
            m_lbSensitive.text          = DataManager.Instance.GetTextData().GetComment_kr(1506) + "  ( " + nSetSensitivity.ToString() + " )";

        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            if (DataManager.Instance.GetAccount().m_nGraphics == 0)
            {
                m_lbGraphicsOption.text = "Very Low";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 1)
            {
                m_lbGraphicsOption.text = "Low";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 2)
            {
                m_lbGraphicsOption.text = "Normal";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 3)
            {
                m_lbGraphicsOption.text = "High";

            }
            else
            {
                m_lbGraphicsOption.text = "Very High";

            }

            m_lbControllerSetup.text    = DataManager.Instance.GetTextData().GetComment(1503);
            m_lbEasyControl.text        = DataManager.Instance.GetTextData().GetComment(1504);
            m_lbNormalControl.text      = DataManager.Instance.GetTextData().GetComment(1505);
            m_lbSensitive.text          = DataManager.Instance.GetTextData().GetComment(1506) + "  ( " + nSetSensitivity.ToString() + " )";

        }

    }

    /// <summary>
    /// The sound, music, language and graphics handlers below change the account only in memory.
    /// Closing the panel copies the account into the save data and writes the file, so the choices
    /// persist.
    /// </summary>
    public void OnPressOptionClose()
    {
        m_bOptionMenu = false;
        m_objOptionMenu.SetActive(false);

        DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
        DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
    }

    /// <summary>
    /// Opens the game's external page in the system browser.
    /// </summary>
    public void OnPressFaceBook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGamePage");

    }

    /// <summary>
    /// Flips the sound flag and its label together. The new value is saved when OnPressOptionClose
    /// runs.
    /// </summary>
    public void OnPressSoundControl()
    {
        if(DataManager.Instance.GetAccount().m_bSoundOption == true)
        {
            DataManager.Instance.GetAccount().m_bSoundOption = false;
            m_lbSoundOption.text = "OFF";

        }
        else if (DataManager.Instance.GetAccount().m_bSoundOption == false)
        {
            DataManager.Instance.GetAccount().m_bSoundOption = true;
            m_lbSoundOption.text = "ON";

        }

    }

    public void OnPressMusicControl()
    {
        if (DataManager.Instance.GetAccount().m_bMusicOption == true)
        {
            DataManager.Instance.GetAccount().m_bMusicOption = false;
            m_lbMusicOption.text = "OFF";

        }
        else if (DataManager.Instance.GetAccount().m_bMusicOption == false)
        {
            DataManager.Instance.GetAccount().m_bMusicOption = true;
            m_lbMusicOption.text = "ON";

        }
    }

    /// <summary>
    /// The language alternates between Korean and SystemLanguage.Unknown. Every check in this file
    /// compares only against Korean, so Unknown behaves as English.
    /// </summary>
    public void OnPressChangeLanguage()
    {
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            DataManager.Instance.GetAccount().m_eLanguageOption = SystemLanguage.Unknown;
            m_lbLanguageOption.text = "English";

        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            DataManager.Instance.GetAccount().m_eLanguageOption = SystemLanguage.Korean;
            m_lbLanguageOption.text = "한국어";

        }

        // Only the graphics label is rebuilt here. The controller and sensitivity labels keep
        // their previous language until OnPressOptionMenuButton runs again.
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            if (DataManager.Instance.GetAccount().m_nGraphics == 0)
            {
                m_lbGraphicsOption.text = "매우낮음";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 1)
            {
                m_lbGraphicsOption.text = "낮음";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 2)
            {
                m_lbGraphicsOption.text = "보통";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 3)
            {
                m_lbGraphicsOption.text = "높음";

            }
            else
            {
                m_lbGraphicsOption.text = "매우높음";

            }
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            if (DataManager.Instance.GetAccount().m_nGraphics == 0)
            {
                m_lbGraphicsOption.text = "Very Low";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 1)
            {
                m_lbGraphicsOption.text = "Low";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 2)
            {
                m_lbGraphicsOption.text = "Normal";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 3)
            {
                m_lbGraphicsOption.text = "High";

            }
            else
            {
                m_lbGraphicsOption.text = "Very High";

            }
        }

        SetSelectWorld();
    }

    /// <summary>
    /// The button's GameObject name picks the direction, and the level stays within 0 to 4. For
    /// example, pressing right at 4 gives 5, which is set back to 4. Only the stored level and its
    /// label change here; effects and resolution are applied by InitGraphicsOption.
    /// </summary>
    public void OnPressChangeGraphics(GameObject Button)
    {
        if (Button.name == "ib_Graphic_select_left")
        {
            DataManager.Instance.GetAccount().m_nGraphics--;

            // The <= test also pulls a stored negative level back to 0.
            if(DataManager.Instance.GetAccount().m_nGraphics <= 0)
            {
                DataManager.Instance.GetAccount().m_nGraphics = 0;

            }

        }
        else if (Button.name == "ib_Graphic_select_right")
        {
            DataManager.Instance.GetAccount().m_nGraphics++;

            if (DataManager.Instance.GetAccount().m_nGraphics >= 4)
            {
                DataManager.Instance.GetAccount().m_nGraphics = 4;

            }

        }

        if(DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            if (DataManager.Instance.GetAccount().m_nGraphics == 0)
            {
                m_lbGraphicsOption.text = "매우낮음";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 1)
            {
                m_lbGraphicsOption.text = "낮음";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 2)
            {
                m_lbGraphicsOption.text = "보통";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 3)
            {
                m_lbGraphicsOption.text = "높음";

            }
            else
            {
                m_lbGraphicsOption.text = "매우높음";

            }
        }
        else if(DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            if (DataManager.Instance.GetAccount().m_nGraphics == 0)
            {
                m_lbGraphicsOption.text = "Very Low";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 1)
            {
                m_lbGraphicsOption.text = "Low";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 2)
            {
                m_lbGraphicsOption.text = "Normal";

            }
            else if (DataManager.Instance.GetAccount().m_nGraphics == 3)
            {
                m_lbGraphicsOption.text = "High";

            }
            else
            {
                m_lbGraphicsOption.text = "Very High";

            }
        }
    }

    /// <summary>
    /// Applies the stored graphics level by disabling image effects on this GameObject and capping
    /// the resolution. Level 0 turns off all three effects with a 640x360 cap. Levels 1 and 2 turn
    /// off bloom and SSAO with caps of 800x480 and 1024x600. Level 3 turns off only SSAO with a
    /// 1024x600 cap. Level 4 and above disable nothing with a 1280x720 cap. Effects are never
    /// re-enabled here.
    /// </summary>
    void InitGraphicsOption()
    {
        int nScreenWidth = DataManager.Instance.m_Resolution.nWidth;
        int nScreenHeight = DataManager.Instance.m_Resolution.nHeight;
        VignetteAndChromaticAberration component_VAC = GetComponent<VignetteAndChromaticAberration>();
        BloomAndFlares component_BF = GetComponent<BloomAndFlares>();
        ScreenSpaceAmbientOcclusion component_SSAO = GetComponent<ScreenSpaceAmbientOcclusion>();

        // Each effect component may be absent, so each is null-checked before being disabled.
        if (DataManager.Instance.GetAccount().m_nGraphics <= 0)
        {
            // off
            if (component_VAC != null)
                component_VAC.enabled = false;
            if (component_BF != null)
                component_BF.enabled = false;
            if (component_SSAO != null)
                component_SSAO.enabled = false;

            // Both stored dimensions must exceed the cap. For example, 1920x1080 at level 0
            // switches to 640x360 fullscreen and sets bChangeResolution, while an 800x480 screen
            // at level 1 is left alone because 800 > 800 is false.
            if (nScreenWidth > 640 && nScreenHeight > 360)
            {
                Screen.SetResolution(640, 360, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else if (DataManager.Instance.GetAccount().m_nGraphics <= 1)
        {
            // low
            if (component_BF != null)
                component_BF.enabled = false;
            if (component_SSAO != null)
                component_SSAO.enabled = false;

            if (nScreenWidth > 800 && nScreenHeight > 480)
            {
                Screen.SetResolution(800, 480, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else if (DataManager.Instance.GetAccount().m_nGraphics <= 2)
        {
            // mid
            if (component_BF != null)
                component_BF.enabled = false;
            if (component_SSAO != null)
                component_SSAO.enabled = false;

            if (nScreenWidth > 1024 && nScreenHeight > 600)
            {
                Screen.SetResolution(1024, 600, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else if (DataManager.Instance.GetAccount().m_nGraphics <= 3)
        {
            // high
            if (component_SSAO != null)
                component_SSAO.enabled = false;

            if (nScreenWidth > 1024 && nScreenHeight > 600)
            {
                Screen.SetResolution(1024, 600, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else
        {
            // ultra
            if (nScreenWidth > 1280 && nScreenHeight > 720)
            {
                Screen.SetResolution(1280, 720, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
    }

    /// <summary>
    /// Shows or hides the shared message box. All three buttons are hidden first, then only the
    /// ones matching Type are shown. Types other than e_YESNO and e_OK, such as e_None, show just
    /// the text with no buttons.
    /// </summary>
    private void SetMessageBox( bool bEnable, 
                                MessageBoxType Type         = MessageBoxType.e_Disable,
                                string   strMessage         = "",
                                MESSAGE_TYPE eMessageType   = MESSAGE_TYPE.e_None)
    {
        m_objMessageBox.SetActive(bEnable);

        m_lbMessage.enabled = bEnable;

        m_ibMessageNo.gameObject.SetActive(false);
        m_ibMessageYes.gameObject.SetActive(false);
        m_ibMessageOK.gameObject.SetActive(false);

        m_eMessagBoxType = Type;

        m_fMessageTime = 0.0f;

        // The early return leaves m_eMessageType and the text untouched when hiding.
        // OnPressMessageBoxButton relies on this: it hides the box first and then reads
        // m_eMessageType to learn what the player confirmed.
        if (bEnable == false)
            return;

        m_eMessageType = eMessageType;

        if (Type == MessageBoxType.e_YESNO)
        {
            m_ibMessageNo.gameObject.SetActive(bEnable);
            m_ibMessageYes.gameObject.SetActive(bEnable);

        }
        else if (Type == MessageBoxType.e_OK)
        {
            m_ibMessageOK.gameObject.SetActive(bEnable);

        }
        
        m_lbMessage.text = strMessage;

    }

    /// <summary>
    /// Closes the box, then acts on the pending message type. On Yes, cash purchases go to
    /// OnBuyCashItem01 to 06, gold purchases to CalcBuyGold and a save, and character unlocks to
    /// CalcBuyItem. On No, only a character unlock needs follow-up, which reopens the character
    /// popup.
    /// </summary>
    public void OnPressMessageBoxButton(GameObject Button)
    {
        SetMessageBox(false, MessageBoxType.e_Disable, string.Empty, MESSAGE_TYPE.e_None);

        if (Button.name == "ib_Yes")
        {


            if (m_eMessageType == MESSAGE_TYPE.e_BuyCash)
            {
                if (m_eBuyItemType == BUY_ITEM.e_CASH_1)
                {
                    OnBuyCashItem01();

                }
                else if (m_eBuyItemType == BUY_ITEM.e_CASH_2)
                {
                    OnBuyCashItem02();

                }
                else if (m_eBuyItemType == BUY_ITEM.e_CASH_3)
                {
                    OnBuyCashItem03();

                }
                else if (m_eBuyItemType == BUY_ITEM.e_CASH_4)
                {
                    OnBuyCashItem04();

                }
                else if (m_eBuyItemType == BUY_ITEM.e_CASH_5)
                {
                    OnBuyCashItem05();

                }
                else if (m_eBuyItemType == BUY_ITEM.e_CASH_6)
                {
                    OnBuyCashItem06();

                }

            }
            else if (m_eMessageType == MESSAGE_TYPE.e_BuyGold)
            {
                if (m_eBuyItemType == BUY_ITEM.e_GOLD_1)
				{
                    // Each gold tier passes its own pair of numbers to CalcBuyGold. An
                    // m_eBuyItemType outside GOLD_1 to GOLD_6 calls nothing, but the refresh and
                    // save below still run.
                    CalcBuyGold(1200, 100);

                }
                else if (m_eBuyItemType == BUY_ITEM.e_GOLD_2)
				{
                    CalcBuyGold(2500, 200);

                }
                else if (m_eBuyItemType == BUY_ITEM.e_GOLD_3)
				{
                    CalcBuyGold(7000, 500);

                }
                else if (m_eBuyItemType == BUY_ITEM.e_GOLD_4)
				{
                    CalcBuyGold(15000, 1000);

                }
                else if (m_eBuyItemType == BUY_ITEM.e_GOLD_5)
				{
                    CalcBuyGold(31000, 2000);

                }
                else if (m_eBuyItemType == BUY_ITEM.e_GOLD_6)
				{
                    CalcBuyGold(80000, 5000);

                }

                m_bRefreshAccountInfo = true;

                // Gold purchases are written to the save file immediately, the same way
                // OnPressOptionClose does.
                DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
                DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);

            }
            else if (m_eMessageType == MESSAGE_TYPE.e_BuyChar)
            {
                // Character 0 and any unlisted index cost 10000 with bCash false, and character 1
                // costs 30000 with bCash false. Characters 2 and 3 set bCash and cost 5000 and
                // 7000.
                int nUnlockMoney    = 10000;
                bool bCash          = false;

                if (m_nSelectCharacter == 1)
                    nUnlockMoney = 30000;
                else if (m_nSelectCharacter == 2)
                {
                    bCash = true;
                    nUnlockMoney = 5000;
                }
                else if (m_nSelectCharacter == 3)
                {
                    bCash = true;
                    nUnlockMoney = 7000;
                }

                if(CalcBuyItem(nUnlockMoney, bCash))
                {
                    // Runs only when CalcBuyItem reports success. m_nSelectCharacter indexes both
                    // m_bOpenCharacter and GetPlayer.
                    DataManager.Instance.GetAccount().m_bOpenCharacter[m_nSelectCharacter] = true;

                    m_lbSelectButtonText.text           = "[ffffff]Select";
                    m_sprUnlockMoneyIcon.enabled        = false;

                    if(m_nSelectCharacter == 1)
                    {
                        // Characters 1 to 3 each get two inventory weapons and have them equipped
                        // in slots 0 and 1, with durability 30 and 40. Character 1's weapons are
                        // level 2, and characters 2 and 3 get level 3. Character 0 receives no
                        // weapons here.
                        DataManager.Instance.GetAccount().AddInvenWeapon(1902, 1002);
                        DataManager.Instance.GetAccount().AddInvenWeapon(1952, 1002);

   		                DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[0].nID = 1902;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[0].nLevel = 2;
				        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[0].nDurability = 30;
			            DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[1].nID = 1952;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[1].nLevel = 2;
				        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[1].nDurability = 40;

                    }
                    else if (m_nSelectCharacter == 2)
                    {
                        DataManager.Instance.GetAccount().AddInvenWeapon(1903, 1003);
                        DataManager.Instance.GetAccount().AddInvenWeapon(1953, 1003);

                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[0].nID = 1903;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[0].nLevel = 3;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[0].nDurability = 30;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[1].nID = 1953;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[1].nLevel = 3;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[1].nDurability = 40;

                    }
                    else if (m_nSelectCharacter == 3)
                    {
                        DataManager.Instance.GetAccount().AddInvenWeapon(1904, 1004);
                        DataManager.Instance.GetAccount().AddInvenWeapon(1954, 1004);

                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[0].nID = 1904;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[0].nLevel = 3;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[0].nDurability = 30;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[1].nID = 1954;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[1].nLevel = 3;
                        DataManager.Instance.GetAccount().GetPlayer(m_nSelectCharacter).m_EquipWeapon[1].nDurability = 40;

                    }
                    
                    // The unlock is saved locally first, then reported to the server with the
                    // identifier and the character index.
                    DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
                    DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
                    PHP.Instance.SendPacket("http://game-server.example/l4dfps/insertCharacter.php?id=" + DataManager.Instance.GetIdentifier() + "&type=" + m_nSelectCharacter.ToString(), true);

                }

                // The popup and the matching character model are shown again whether or not the
                // purchase succeeded.
                m_objCharacterPopupInfo.SetActive(true);

                if (m_nSelectCharacter == 0)
                    m_objPlayer_01.SetActive(true);
                else if (m_nSelectCharacter == 1)
                    m_objPlayer_02.SetActive(true);
                else if (m_nSelectCharacter == 2)
                    m_objPlayer_03.SetActive(true);
                else if (m_nSelectCharacter == 3)
                    m_objPlayer_04.SetActive(true);
                

            }

        }
        else if(Button.name == "ib_No")
        {
            if (m_eMessageType == MESSAGE_TYPE.e_BuyChar)
            {
                m_objCharacterPopupInfo.SetActive(true);

                if (m_nSelectCharacter == 0)
                    m_objPlayer_01.SetActive(true);
                else if (m_nSelectCharacter == 1)
                    m_objPlayer_02.SetActive(true);
                else if (m_nSelectCharacter == 2)
                    m_objPlayer_03.SetActive(true);
                else if (m_nSelectCharacter == 3)
                    m_objPlayer_04.SetActive(true);

            }
        }

        // Any button press on the message box clears m_bCheatUser.
        if(m_bCheatUser == true)
        {
            m_bCheatUser = false;
        }
    }

	/// <summary>
	/// Uses Unity Ads for a rewarded video. When an ad is ready, it shows the "rewardedVideo"
	/// placement and records the reward type. When no ad is ready, a warning or block request still
	/// moves to its scene, and other rewards show text 1029 in a box with no buttons.
	/// </summary>
	void OnClickShowUnityADS(ADS_REWARD eReward)
	{
        if( Advertisement.IsReady() == true )
		{
            Advertisement.Show("rewardedVideo", m_cShowOptions);

            m_eADS_RewardType = eReward;

        }
        else
		{
            if (eReward == ADS_REWARD.e_WARNING)
            {
                SetCrackUserClear();

            }
            else if (eReward == ADS_REWARD.e_BLOCK)
            {
                Application.LoadLevel("blocked");

            }
            else
            {
                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1029);

                }
                else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment(1029);

                }

                SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);

            }
        }
	}
	
    /// <summary>
    /// An account flagged by isUpdateCheatCheck goes to the warning scene once its ad ends or
    /// cannot show; the repair there resets the cheat counter.
    /// </summary>
    void SetCrackUserClear()
    {
        Application.LoadLevel("warning");
    }

    /// <summary>
    /// The free gold video is offered only while m_bAddGoldRecover is true. Otherwise the cooldown
    /// label is shown instead. The flag is cleared when the reward is paid in
    /// OnAdsShowResultCallBack.
    /// </summary>
    public void OnPressAddGold()
    {
        if(m_bAddGoldRecover == true)
        {
            m_lbFreeGoldCharge.enabled = false;

            OnClickAddMobShowRewardVideo(ADS_REWARD.e_GOLD);
            

        }
        else
        {
            m_lbAddGold_Time.enabled = true;
        }
    }

    /// <summary>
    /// This mirrors OnPressAddGold, using the cash cooldown flag and labels.
    /// </summary>
    public void OnPressAddCash()
    {
        if (m_bAddCashRecover == true)
        {
            m_lbFreeCashCharge.enabled = false;

            OnClickAddMobShowRewardVideo(ADS_REWARD.e_CASH);
            

        }
        else
        {
            m_lbAddCash_Time.enabled = true;

        }
    }

    /// <summary>
    /// The stamina video is offered only when stamina is zero or below.
    /// </summary>
    public void OnPressAddStamina()
    {
        if(DataManager.Instance.GetAccount().GetStamina() > 0)
            return;

        OnClickAddMobShowRewardVideo(ADS_REWARD.e_STAMINA);

    }

    public void OnPressItemExtraction()
    {
    }

    public void OnPressAttendanceReward()
    {
        OnClickAddMobShowRewardVideo(ADS_REWARD.e_ATTENDANCE);

    }

    /// <summary>
    /// Pays out the reward recorded in m_eADS_RewardType, and only for ShowResult.Finished. Any
    /// other result does nothing and leaves the type set. Most branches then share the tail:
    /// refresh flag, save, server report of the numeric type, and reset to e_NONE. The
    /// e_DROPRATE_2X, e_WARNING and e_BLOCK branches return before that tail.
    /// </summary>
    void OnAdsShowResultCallBack(ShowResult _result)
    {
        if (_result == ShowResult.Finished)
        {
            // Your code to reward the user

            if(m_eADS_RewardType == ADS_REWARD.e_GOLD)
            {
                // Gold adds 500 locally and reports it with type=0. The current time is stamped on
                // the account and copied to the lobby field, which starts the cooldown that
                // OnPressAddGold checks through m_bAddGoldRecover.
                DataManager.Instance.GetAccount().AddGold(500);
				PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateMoney.php?id="
						+ DataManager.Instance.GetIdentifier() + "&type=0&money=500", true);

                DataManager.Instance.GetAccount().m_tAddGoldTime = System.DateTime.Now;
                m_tAddGoldTime = DataManager.Instance.GetAccount().m_tAddGoldTime;
                m_lbAddGold_Time.enabled = true;
                m_bAddGoldRecover = false;
            }
            else if(m_eADS_RewardType == ADS_REWARD.e_CASH)
            {
                // Cash adds 50 free cash and reports it with type=2. It starts its cooldown the
                // same way the gold branch does.
                DataManager.Instance.GetAccount().AddFreeCash(50);
				PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateMoney.php?id="
					+ DataManager.Instance.GetIdentifier() + "&type=2&money=50", true);

                DataManager.Instance.GetAccount().m_tAddCashTime = System.DateTime.Now;
                m_tAddCashTime = DataManager.Instance.GetAccount().m_tAddCashTime;
                m_lbAddCash_Time.enabled = true;
                m_bAddCashRecover = false;
            }
            else if(m_eADS_RewardType == ADS_REWARD.e_STAMINA)
            {
                DataManager.Instance.GetAccount().AddStamina(1);
				
            }
            else if(m_eADS_RewardType == ADS_REWARD.e_ATTENDANCE)
            {
                // After AttendanceReward, the button and its three notification sprites are turned
                // off. m_bAttendanceReward2X is cleared so the doubled reward cannot be claimed
                // again.
                AttendanceReward();

                m_btnAttendanceReward.isEnabled = false;

                m_sprAttendRewardNew.enabled = false;
                m_sprAttendanceNew.enabled = false;
                m_sprAttendCheckNew.enabled = false;

                DataManager.Instance.GetAccount().m_bAttendanceReward2X = false;

            }
            else if(m_eADS_RewardType == ADS_REWARD.e_RANDOMBOX)
            {
                // The random box stamps its cooldown time, disables its ad button and notices, and
                // opens a box with the argument 2.
                DataManager.Instance.GetAccount().m_tRandomBoxTime = System.DateTime.Now;
                m_tRandomBoxTime = DataManager.Instance.GetAccount().m_tRandomBoxTime;

                m_ibRadomBox_AD.isEnabled = false;

                m_sprRadomBoxNotify_Title.enabled = false;
                m_sprRadomBoxNotify_Sub.enabled = false;
                m_sprRadomBoxNotify_Button.enabled = false;

                m_bRandomBoxRecover = false;

                OpenRandomBoxItem(2);

            }
            else if (m_eADS_RewardType == ADS_REWARD.e_REPAIR_WEAPON)
            {
                // Repair adds 10 durability to every inventory weapon whose id matches the weapon
                // equipped in m_nSelectedSlot, capped at the data table maximum. For example, with
                // a maximum of 40, a durability of 35 becomes 45 and is capped to 40. The equipped
                // copy takes the value of the last match, and it is unchanged if nothing matches.
                int nSelectItemID   = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nID;
                int nMaxDurability  = DataManager.Instance.GetWeaponData().GetDurability(nSelectItemID);

                for (int i = 0; i < Character.MAX_INVENTORY_WEAPONS; ++i)
                {
                    if (DataManager.Instance.GetAccount().m_InventoryWeapons[i].nID == nSelectItemID)
                    {
                        DataManager.Instance.GetAccount().m_InventoryWeapons[i].nDurability = DataManager.Instance.GetAccount().m_InventoryWeapons[i].nDurability + 10;

						if(DataManager.Instance.GetAccount().m_InventoryWeapons[i].nDurability > nMaxDurability)
							DataManager.Instance.GetAccount().m_InventoryWeapons[i].nDurability = nMaxDurability;
						
						DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nDurability = DataManager.Instance.GetAccount().m_InventoryWeapons[i].nDurability;

                    }

                }

                int nLevel          = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nLevel;
                int nDurability     = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nDurability;
                int nPrice          = DataManager.Instance.GetWeaponData().GetPrice(nSelectItemID);

                // The remaining repair cost is the price raised by 20% per level above 1, spread
                // per durability point, times the missing points, then truncated. For example,
                // price 1000, level 3, maximum 40 and durability 30 give 1400 / 40 * 10 = 350. A
                // full weapon costs 0, and a maximum of 0 with durability 0 or more also takes the
                // first branch, so the division is not reached.
                if (nMaxDurability <= nDurability)
                    m_nRepairCost = 0;
                else
                    m_nRepairCost = (int)((nPrice + (nPrice * (nLevel - 1) * 0.2f)) / nMaxDurability * (nMaxDurability - nDurability));

                m_lbRepairCost.text = m_nRepairCost.ToString();

                m_lbOverviewWeaponDur.text = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nDurability.ToString()
                                           + "/" + nMaxDurability.ToString();

                RefreshOverviewEquipInfo();

            }
            else if (m_eADS_RewardType == ADS_REWARD.e_DROPRATE_2X)
            {
                // The doubled drop rate is reported and stored on DataManager before the Loading
                // scene starts. This branch returns without the shared save and report below.
                PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateADS.php?id=" 
                                        + DataManager.Instance.GetIdentifier() + "&type=" + ((int)m_eADS_RewardType).ToString(), true);
                
                DataManager.Instance.m_nItemDropRate = 2;

                Application.LoadLevel("Loading");

                return;

            }
            else if(m_eADS_RewardType == ADS_REWARD.e_WARNING)
            {
                SetCrackUserClear();
                return;
            }
            else if (m_eADS_RewardType == ADS_REWARD.e_BLOCK)
            {
                Application.LoadLevel("blocked");
                return;
            }

            // This tail is shared by the gold, cash, stamina, attendance, random box and repair
            // rewards.
            m_bRefreshAccountInfo = true;

            DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
            DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
			PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateADS.php?id=" 
									+ DataManager.Instance.GetIdentifier() + "&type=" + ((int)m_eADS_RewardType).ToString(), true);

            // Resetting the type keeps the paid reward from carrying into the next ad.
            m_eADS_RewardType = ADS_REWARD.e_NONE;

        }
    }

//##############################################	ADDMOB_ADS		###################################################//

	public void OnClickAddMobShowRewardVideo(ADS_REWARD eReward)
	{
		// When no AdMob video is loaded, a new load is requested. Warning and block requests still
		// move to their scenes. During gameplay the request fails silently; otherwise text 1029 is
		// shown.
		if (m_addmob_rewardBasedVideo.IsLoaded() == false)
		{
			RequestAddMobRewardBasedVideo();

			if (eReward == ADS_REWARD.e_WARNING)
			{

				SetCrackUserClear();
				return;

			}
			else if (eReward == ADS_REWARD.e_BLOCK)
			{

				Application.LoadLevel("blocked");
				return;

			}
			else
			{
				if (DataManager.Instance.m_nGameState == GameState.PLAY)
					return;

				if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
				{
					m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1029);

				}
				else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
				{
					m_strMessage = DataManager.Instance.GetTextData().GetComment(1029);

				}

				SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);

			}

		}

		// This second check runs on both paths, so a video that reports loaded right after the
		// request is still shown.
		if (m_addmob_rewardBasedVideo.IsLoaded() == true)
		{
			// The type is stored before Show so that HandleRewardBasedVideoRewarded and the later
			// callback see the correct reward.
			m_eADS_RewardType = eReward;

			m_addmob_rewardBasedVideo.Show();
        }
    }

    private void RequestAddMobRewardBasedVideo()
    {
        // The same Android ad unit id is used on every platform.
        string strRewardID = m_addmob_android_reward_id;
            
          GoogleMobileAds.Api.AdRequest addmob_request = new GoogleMobileAds.Api.AdRequest.Builder().Build();

        m_addmob_rewardBasedVideo.LoadAd(addmob_request, strRewardID);

    }

    /// <summary>
    /// The AdMob handlers only set flags; Update acts on them, as GameControl does. A rewarded
    /// video is then applied like a finished Unity Ads video.
    /// </summary>
    void UpdateAdMobReward()
    {
        if (m_bAdMobReward == false)
            return;

        // Clearing the flag first means each rewarded event is paid out once.
        m_bAdMobReward = false;
        OnAdsShowResultCallBack(ShowResult.Finished);
    }

    /// <summary>
    /// Handles the interstitial flag on a later update. It clears the flag, starts the Loading
    /// scene and reports the view to the server.
    /// </summary>
    void UpdateAdMobInter()
    {
        if (m_bAdMobinterstitial == false)
            return;

        m_bAdMobinterstitial = false;
        Application.LoadLevel("Loading");

        PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateinterADS.php?id=" + DataManager.Instance.GetIdentifier(), true);
    }

    void OnShowAdMobInterstitialAd()
    {
        // When no interstitial is loaded, the flag is raised anyway, so the next update still
        // continues to Loading. The old ad object is destroyed and a new one is requested.
        if (m_admob_interstitialAd.IsLoaded() == false)
        {
            m_bAdMobinterstitial = true;
            m_admob_interstitialAd.Destroy();
            RequestAdMobInterstitialAd();
            return;
        }
        m_admob_interstitialAd.Show();
    }

    /// <summary>
    /// Each call builds a new InterstitialAd and subscribes the close handler on that new object.
    /// The callers destroy the previous instance first.
    /// </summary>
    void RequestAdMobInterstitialAd()
    {
        m_admob_interstitialAd = new InterstitialAd(m_admob_android_interstitial_id);
        AdRequest request = new AdRequest.Builder().Build();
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
    /// Another rewarded video is requested as soon as one closes, so one can be ready for the next
    /// request.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestAddMobRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // A flagged account's lobby no longer updates, so its warning ad ends here.
        if (m_eADS_RewardType == ADS_REWARD.e_WARNING)
            SetCrackUserClear();
        else
            m_bAdMobReward = true;
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// A closed interstitial is replaced with a freshly loaded one. Raising the flag then lets
    /// UpdateAdMobInter move on to the Loading scene.
    /// </summary>
    public void HandleOnInterstitialAdClosed(object sender, EventArgs args)
    {
        m_admob_interstitialAd.Destroy();
        RequestAdMobInterstitialAd();
        m_bAdMobinterstitial = true;
    }
}
