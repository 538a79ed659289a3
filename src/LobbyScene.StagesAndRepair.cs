/*
 * Drives the lobby's stage-select preview, the start of a staged or endless run, and the weapon
 * detail popup with its repair options. Pressing a stage button opens the preview through
 * EnableMapPreview. It works out from the account's day or night progress how many of the stage's
 * five day buttons are cleared and which one is playable next. OnPressDayButton then records a
 * chosen day. The start handlers check stamina and weapon durability, wear the equipped weapons,
 * spend stamina and save the account, then hand off to an interstitial ad, a reward video or the
 * loading scene. OnEquipItemInfo fills the weapon popup and stores the selected slot and repair
 * cost, which the two repair handlers read afterwards, so it must run before them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;
using Stores;
using UnityEngine.Purchasing;

public partial class LobbyScene : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Shows or hides the map preview popup and, when showing, rebuilds every label and day button
    /// for a stage. Passing nStage 0, as the close handler does, leaves the stored m_nStage
    /// unchanged.
    /// </summary>
    public void EnableMapPreview(bool bEnable, int nStage = 0)
    {
        // Any day picked earlier is forgotten whenever the popup opens or closes.
        // OnPressStartButton then falls back to the latest enabled day until a day button is
        // pressed again.
        m_bPressDayButton = false;
        m_objMapPreviewPopup.SetActive(bEnable);

        if (!bEnable)
            return;

        // All five outlines are cleared first; at most one is switched back on below to mark the
        // next playable day.
        for (int i = 0; i < 5; i++)
            m_sprDayOutline[i].enabled = false;

        if (nStage > 0)
            m_nStage = nStage;

        // The sprite name is built from the stored stage, so stage 3 gives "stage03_preview".
        m_sprPreviewMap.spriteName = "stage0" + m_nStage.ToString() + "_preview";

        // Both double-drop toggles mirror the account's saved ad choice, so the staged and endless
        // start buttons open in the same state.
        m_tgItemDrop.value = DataManager.Instance.GetAccount().m_bADItemDrop2X;
        m_tgItemDropInfinity.value = DataManager.Instance.GetAccount().m_bADItemDrop2X;

        // Korean reads from GetComment_kr and every other language from GetComment, with the same
        // entry ids in both branches. The map name entry is offset by the stage, so stage 2 reads
        // entry 1102.
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbGameMapName.text = DataManager.Instance.GetTextData().GetComment_kr(1100 + nStage);
            m_lbGameStart.text = DataManager.Instance.GetTextData().GetComment_kr(1195);

            m_lbItemDrop.text = DataManager.Instance.GetTextData().GetComment_kr(1035);
            m_lbItemDropInfinity.text = DataManager.Instance.GetTextData().GetComment_kr(1035);

            // Day and night modes show different info and mode texts, picked by the shared
            // m_bNight flag.
            if (DataManager.Instance.m_bNight == false)
            {
                m_lbGameInfo.text = DataManager.Instance.GetTextData().GetComment_kr(1191);
                m_lbGameMode.text = DataManager.Instance.GetTextData().GetComment_kr(1193);
            }
            else if (DataManager.Instance.m_bNight == true)
            {
                m_lbGameInfo.text = DataManager.Instance.GetTextData().GetComment_kr(1192);
                m_lbGameMode.text = DataManager.Instance.GetTextData().GetComment_kr(1194);
            }
        }
        else if(DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbGameMapName.text = DataManager.Instance.GetTextData().GetComment(1100 + nStage);
            m_lbGameStart.text = DataManager.Instance.GetTextData().GetComment(1195);

            m_lbItemDrop.text = DataManager.Instance.GetTextData().GetComment(1035);
            m_lbItemDropInfinity.text = DataManager.Instance.GetTextData().GetComment(1035);
            if (DataManager.Instance.m_bNight == false)
            {
                m_lbGameInfo.text = DataManager.Instance.GetTextData().GetComment(1191);
                m_lbGameMode.text = DataManager.Instance.GetTextData().GetComment(1193);
            }
            else if (DataManager.Instance.m_bNight == true)
            {
                m_lbGameInfo.text = DataManager.Instance.GetTextData().GetComment(1192);
                m_lbGameMode.text = DataManager.Instance.GetTextData().GetComment(1194);
            }
        }

            // Each stage covers five consecutive days, numbered (nStage - 1) * 5 + i + 1, so stage
            // 2 labels its buttons 6 to 10. All buttons and clear marks start disabled and are
            // re-enabled from progress below.
            for (int i = 0; i< 5; i++)
        {
            m_ibDay[i].isEnabled = false;
            m_lbDayClear[i].enabled = false;

            if (!DataManager.Instance.m_bNight)
            {
                m_lbDay[i].text = "Day " + ((nStage - 1) * 5 + i + 1).ToString();
            }
            else if (DataManager.Instance.m_bNight)
            {
                m_lbDay[i].text = "Night " + ((nStage - 1) * 5 + i + 1).ToString();
            }
        }

        m_nClearDay = 0;

        // Cleared days in this stage come from the account's overall day or night count minus the
        // days of earlier stages. For example, stage 2 with m_nDay 7 gives 7 - 5 = 2 cleared days.
        if (!DataManager.Instance.m_bNight)
        {
            m_nClearDay = DataManager.Instance.GetAccount().m_nDay - ((nStage - 1) * 5);
        }
        else if (DataManager.Instance.m_bNight)
        {
            m_nClearDay = DataManager.Instance.GetAccount().m_nNight - ((nStage - 1) * 5);
        }

        // Clamped to 0..5 so it can index the five buttons: a player past this stage sees all five
        // cleared, one not yet here sees none.
        if (m_nClearDay >= 5)
            m_nClearDay = 5;
        else if (m_nClearDay < 0)
            m_nClearDay = 0;


        // Cleared days get their clear mark and stay enabled so they can be replayed.
        for (int i = 0; i< m_nClearDay; i++)
        {
            m_lbDayClear[i].enabled = true;
            m_ibDay[i].isEnabled = true;
        }


        // current map level
        if (!DataManager.Instance.m_bNight)
        {
            // In day mode the first uncleared button, index m_nClearDay, becomes playable and
            // outlined; with 2 cleared in stage 2 that is Day 8. Nothing is added when all five
            // are cleared.
            if (m_nClearDay < 5)
            {
                m_ibDay[m_nClearDay].isEnabled = true;
                m_sprDayOutline[m_nClearDay].enabled = true;
            }
        }
        else if (DataManager.Instance.m_bNight == true)
        {
            // At night the next button opens only when night progress has reached this stage and
            // the night count is still below the day count.
            if (((m_nStage - 1) * 5) <= DataManager.Instance.GetAccount().m_nNight
                && DataManager.Instance.GetAccount().m_nNight < DataManager.Instance.GetAccount().m_nDay)
            {
                if (m_nClearDay < 5)
                {
                    m_ibDay[m_nClearDay].isEnabled = true;
                    m_sprDayOutline[m_nClearDay].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Each stage button opens the preview for its fixed stage number, 1 to 5.
    /// </summary>
    public void OnPressStage01Button()
    {
        EnableMapPreview(true, 1);
    }

    public void OnPressStage02Button()
    {
        EnableMapPreview(true, 2);
    }

    public void OnPressStage03Button()
    {
        EnableMapPreview(true, 3);
    }

    public void OnPressStage04Button()
    {
        EnableMapPreview(true, 4);
    }

    public void OnPressStage05Button()
    {
        EnableMapPreview(true, 5);
    }

    /// <summary>
    /// Closing only hides the popup; the early return in EnableMapPreview skips all refreshing.
    /// </summary>
    public void OnPressPreviewCloseButton()
    {
        EnableMapPreview(false);
    }

    /// <summary>
    /// Flips day and night mode globally and redraws the preview for the current stage, so buttons
    /// and cleared counts follow the other progress counter.
    /// </summary>
    public void OnPressGameMode(GameObject Button)
    {
        DataManager.Instance.m_bNight = !DataManager.Instance.m_bNight;

        EnableMapPreview(true, m_nStage);
    }

    /// <summary>
    /// Handles a day button press by restoring the enabled set EnableMapPreview built, then
    /// disabling and outlining only the pressed button to mark it as selected.
    /// </summary>
    public void OnPressDayButton(GameObject Button)
    {
        for (int i = 0; i < 5; i++)
        {
            m_ibDay[i].isEnabled = false;
            m_sprDayOutline[i].enabled = false;
        }

        // The same clamp as in EnableMapPreview keeps m_nClearDay a valid button index.
        if (m_nClearDay > 5)
            m_nClearDay = 5;
        else if (m_nClearDay < 0)
            m_nClearDay = 0;

        for (int i = 0; i < m_nClearDay; i++)
            m_ibDay[i].isEnabled = true;

        // The next playable button is re-enabled under the same day and night rules as the
        // preview.
        if (!DataManager.Instance.m_bNight)
        {
            if (m_nClearDay < 5)
                m_ibDay[m_nClearDay].isEnabled = true;
        }
        else if (DataManager.Instance.m_bNight == true)
        {
            if (((m_nStage - 1) * 5) <= DataManager.Instance.GetAccount().m_nNight
                && DataManager.Instance.GetAccount().m_nNight < DataManager.Instance.GetAccount().m_nDay)
            {
                if (m_nClearDay < 5)
                    m_ibDay[m_nClearDay].isEnabled = true;
            }
        }

        // The pressed button is disabled to show it as chosen, which also stops it being pressed
        // again.
        Button.GetComponent<UIButton>().isEnabled = false;

        // The day within the stage, 1 to 5, comes from the button's object name, so renaming the
        // buttons in the scene changes this mapping.
        if (Button.name == "ib_Day01")
            m_nDay = 1;
        else if (Button.name == "ib_Day02")
            m_nDay = 2;
        else if (Button.name == "ib_Day03")
            m_nDay = 3;
        else if (Button.name == "ib_Day04")
            m_nDay = 4;
        else if (Button.name == "ib_Day05")
            m_nDay = 5;

        m_sprDayOutline[m_nDay - 1].enabled = true;

        // Tells OnPressStartButton to use m_nDay instead of picking the latest enabled day.
        m_bPressDayButton = true;
    }

    /// <summary>
    /// Starts a staged run after three checks, each of which shows a message and returns: stamina
    /// above zero, every equipped weapon above 1 durability, and at least one weapon equipped.
    /// </summary>
    public void OnPressStartButton()
    {
        // Check Stamina
        if (DataManager.Instance.GetAccount().GetStamina() <= 0)
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1001);
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1001);

            SetMessageBox(true, MessageBoxType.e_None, m_strMessage);
            return;
        }

        // Check Inventory
        int[] nEquipID = new int[Character.MAX_WEAPON_SLOT];
        // Empty slots with an id of 0 or less are skipped and keep 0 in nEquipID. A weapon needs
        // more than 1 durability here because each run removes 2 below.
        for (int i = 0; i < Character.MAX_WEAPON_SLOT; i++)
        {
            if (DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nID > 0)
            {
                if (DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nDurability <= 1)
                {
                    if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                        m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1002);
                    else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                        m_strMessage = DataManager.Instance.GetTextData().GetComment(1002);

                    SetMessageBox(true, MessageBoxType.e_OK, m_strMessage);
                    return;
                }

                nEquipID[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nID;
            }
        }

        // Indexes 0 to 2 stand for the three weapon slots; when all are empty the run is refused.
        if ((nEquipID[0] <= 0) && (nEquipID[1] <= 0) && (nEquipID[2] <= 0))
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1003);
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1003);

            SetMessageBox(true, MessageBoxType.e_OK, m_strMessage);
            return;
        }

        // The overall day is (m_nStage - 1) * 5 + m_nDay, so stage 3 with day 2 selected gives day
        // 12.
        bool bCheckDay = false;
        if (m_bPressDayButton == true)
        {
            DataManager.Instance.m_nDay = ((m_nStage - 1) * 5) + m_nDay;
            bCheckDay = true;
        }
        else if (m_bPressDayButton == false)
        {
            // With no day pressed, the highest enabled button is taken, which is the next playable
            // day or else the last cleared one. With buttons 0 to 2 enabled, m_nDay becomes 3.
            for (int i = 4; i >= 0; i--)
            {
                if (m_ibDay[i].isEnabled == true)
                {
                    bCheckDay = true;
                    m_nDay = i + 1;
                    DataManager.Instance.m_nDay = ((m_nStage - 1) * 5) + m_nDay;
                    break;
                }
            }
        }

        // bCheckDay stays false only when no day button is enabled.
        if (bCheckDay)
        {
            // Wear is applied to all three slots, empty ones too. Inventory copies with the same id
            // are worn too, so equipped and inventory values stay in step.
            for (int i = 0; i < Character.MAX_WEAPON_SLOT; i++)
            {
                DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nDurability -= 2;
                for (int j = 0; j < Character.MAX_INVENTORY_WEAPONS; j++)
                {
                    if (DataManager.Instance.GetAccount().m_InventoryWeapons[j].nID == nEquipID[i])
                    {
                        DataManager.Instance.GetAccount().m_InventoryWeapons[j].nDurability -= 2;
                    }
                }
            }

            // The stamina timestamp is set only when stamina is still full before this run spends
            // one, so the refill timer counts from the first point used rather than restarting
            // each run.
            if (DataManager.Instance.GetAccount().GetStamina() == DataManager.Instance.GetAccount().GetMaxStamina())
            {
                DataManager.Instance.GetAccount().m_tStaminaUsedTime = DateTime.Now;
                m_tStaminaUsedTime = DataManager.Instance.GetAccount().m_tStaminaUsedTime;

                print(m_tStaminaUsedTime);
            }

            // Per-run state is reset before leaving the lobby: drop rate back to 1 and the grenade
            // flag cleared.
            DataManager.Instance.m_nItemDropRate = 1;
            DataManager.Instance.GetAccount().RemoveStamina(1);
            DataManager.Instance.m_bUsedGrenade = false;

            
            // The player's toggle choice is stored on the account and copied to the endless toggle
            // so both stay in step.
            DataManager.Instance.GetAccount().m_bADItemDrop2X = m_tgItemDrop.value;

            m_tgItemDropInfinity.value = m_tgItemDrop.value;

            // The account is saved before either ad is shown, so the wear and stamina just spent
            // are kept whatever the ad does. Without double drop an interstitial plays; with it, a
            // reward video for the double rate plays.
            if (m_tgItemDrop.value == false)
            {
                DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
                DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);

                OnShowAdMobInterstitialAd();
            }
            else if (m_tgItemDrop.value == true)
            {
                DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
                DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);

                OnClickAddMobShowRewardVideo(ADS_REWARD.e_DROPRATE_2X);
            }
        }
        else
        {
            // Shown when no day button could be chosen.
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1034);
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1034);

            SetMessageBox(true, MessageBoxType.e_None, m_strMessage);
        }
    }

    /// <summary>
    /// Starts the endless run with the same stamina and weapon checks and the same 2-point wear as
    /// the staged start, but always from day 1 and with the rank table cleared.
    /// </summary>
    public void OnPressInfinityStart()
    {
        // Check Stamina
        if (DataManager.Instance.GetAccount().GetStamina() <= 0)
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1001);
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1001);

            SetMessageBox(true, MessageBoxType.e_None, m_strMessage);
            return;
        }

        // Check Inventory
        int[] nEquipID = new int[Character.MAX_WEAPON_SLOT];
        for (int i = 0; i < Character.MAX_WEAPON_SLOT; i++)
        {
            if (DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nID <= 0)
                continue;

            if (DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nDurability <= 1)
            {
                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                    m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1002);
                else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                    m_strMessage = DataManager.Instance.GetTextData().GetComment(1002);

                SetMessageBox(true, MessageBoxType.e_OK, m_strMessage);
                return;
            }

            nEquipID[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nID;
        }

        if ((nEquipID[0] <= 0) && (nEquipID[1] <= 0) && (nEquipID[2] <= 0))
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1003);
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1003);

            SetMessageBox(true, MessageBoxType.e_OK, m_strMessage);
            return;
        }

        // Wear is applied to all three slots and to inventory copies with the same id, as in
        // OnPressStartButton.
        for (int i = 0; i < Character.MAX_WEAPON_SLOT; i++)
        {
            DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nDurability -= 2;
            for (int j = 0; j < Character.MAX_INVENTORY_WEAPONS; j++)
            {
                if (DataManager.Instance.GetAccount().m_InventoryWeapons[j].nID == nEquipID[i])
                    DataManager.Instance.GetAccount().m_InventoryWeapons[j].nDurability -= 2;
            }
        }

        // Endless runs always begin at day 1, whatever stage is selected in the preview.
        DataManager.Instance.m_nDay = 1;

        // reset the ranking of the endless run
        for (int i = 0; i < (int)RANK_TYPE.e_MAX; i++)
        {
            // Every entry of every rank type is set to its default value so the new endless run's
            // ranking starts empty.
            for (int j = 0; j < Contents.MAX_RANK; j++)
                DataManager.Instance.m_RankList[i, j] = default(RankData);
        }

        if (DataManager.Instance.GetAccount().GetStamina() == DataManager.Instance.GetAccount().GetMaxStamina())
        {
            DataManager.Instance.GetAccount().m_tStaminaUsedTime = DateTime.Now;
            m_tStaminaUsedTime = DataManager.Instance.GetAccount().m_tStaminaUsedTime;

            print(m_tStaminaUsedTime);
        }

        DataManager.Instance.m_nItemDropRate = 1;
        DataManager.Instance.GetAccount().RemoveStamina(1);
        DataManager.Instance.m_bUsedGrenade = false;

        // The double-drop choice is stored on the account and mirrored into the staged toggle.
        DataManager.Instance.GetAccount().m_bADItemDrop2X = m_tgItemDropInfinity.value;

        m_tgItemDrop.value = m_tgItemDropInfinity.value;

        // The account is saved before leaving the lobby. Without double drop the loading scene
        // opens straight away; otherwise the reward video runs first.
        DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
        DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);

        if (m_tgItemDropInfinity.value == false)
            Application.LoadLevel("Loading");
        else
            OnClickAddMobShowRewardVideo(ADS_REWARD.e_DROPRATE_2X);
    }

    /// <summary>
    /// Opens the weapon detail popup for the slot whose info button was pressed, and stores
    /// m_nSelectedSlot and m_nRepairCost for the repair handlers.
    /// </summary>
    public void OnEquipItemInfo(GameObject Button)
    {
        // Slot 0, 1 or 2 comes from the button's object name; an unknown name keeps the previous
        // slot.
        if (Button.name == "ib_Pistol_Info_bg")
            m_nSelectedSlot = 0;
        else if (Button.name == "ib_PrimaryWeapon_Info_bg")
            m_nSelectedSlot = 1;
        else if (Button.name == "ib_BackupWeapon_Info_bg")
            m_nSelectedSlot = 2;

        int nID = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nID;

        // An empty slot shows a message and leaves the popup closed.
        if (nID <= 0)
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1004);
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1004);

            SetMessageBox(true, MessageBoxType.e_None, m_strMessage);
            return;
        }

        int nCurrentLevel = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nLevel;
        int nCurrentDurability = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nDurability;
        int nMaxDurability = DataManager.Instance.GetWeaponData().GetDurability(nID);
        string strName = DataManager.Instance.GetWeaponData().GetName(nID);
        string strPicture = DataManager.Instance.GetWeaponData().GetPicture(nID);
        // Displayed stats scale with level above 1: bullets +10% per level, reload and refire 5%
        // lower per level, damage +5% per level shown as a 90% to 110% spread, accuracy +1 and
        // critical +0.5 per level. At level 3, 30 base bullets show as 36.
        string strInfo = "- Max Bullet: " + ((int)(DataManager.Instance.GetWeaponData().GetBullet(nID) * (1.0f + ((nCurrentLevel - 1) * 0.1f)))).ToString() + "\n";
        strInfo += "- Magagines: " + DataManager.Instance.GetWeaponData().GetMagazine(nID).ToString() + "\n";
        strInfo += "- Reload: " + (DataManager.Instance.GetWeaponData().GetReload(nID) * (1.0f - ((nCurrentLevel - 1) * 0.05f))).ToString("N2") + "\n";
        strInfo += "- Refire: " + (DataManager.Instance.GetWeaponData().GetRefire(nID) * (1.0f - ((nCurrentLevel - 1) * 0.05f))).ToString("N2") + "\n";
        strInfo += "- Damage: " + ((int)((float)DataManager.Instance.GetWeaponData().GetDamage(nID) * 0.9f * (1.0f + ((nCurrentLevel - 1) * 0.05f)))).ToString();
        strInfo += "-" + ((int)((float)DataManager.Instance.GetWeaponData().GetDamage(nID) * 1.1f * (1.0f + ((nCurrentLevel - 1) * 0.05f)))).ToString() + "\n";
        strInfo += "- Accurate: " + (DataManager.Instance.GetWeaponData().GetAccurate(nID) + (nCurrentLevel - 1)) + "%\n";
        strInfo += "- Critical: " + (DataManager.Instance.GetWeaponData().GetCritical(nID) + ((nCurrentLevel - 1) * 0.5f)) + "%\n";
        strInfo += "- Range: " + DataManager.Instance.GetWeaponData().GetDamageRange(nID).ToString();
        
        // The overview panel is hidden while the popup is open; OnEquipItemInfoClose swaps them
        // back.
        m_objOverview.SetActive(false);
        m_objOverviewPopup.SetActive(true);

        m_sprOverviewWeapon.spriteName = "Gun_" + strPicture;
        m_lbOverviewWeaponName.text = strName;

        m_lbOverviewWeaponLv.text = "Lv." + nCurrentLevel.ToString();
        m_lbOverviewWeaponDur.text = nCurrentDurability.ToString() + "/" + nMaxDurability.ToString();
        m_lbOverviewWeaponState.text = strInfo;

        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbADRepairText.text = DataManager.Instance.GetTextData().GetComment_kr(1302);
            m_lbRepairButton.text = DataManager.Instance.GetTextData().GetComment_kr(1303);
            m_lbADRepairButton.text = DataManager.Instance.GetTextData().GetComment_kr(1304);
            m_lbRepairClose.text = DataManager.Instance.GetTextData().GetComment_kr(1305);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbADRepairText.text = DataManager.Instance.GetTextData().GetComment(1302);
            m_lbRepairButton.text = DataManager.Instance.GetTextData().GetComment(1303);
            m_lbADRepairButton.text = DataManager.Instance.GetTextData().GetComment(1304);
            m_lbRepairClose.text = DataManager.Instance.GetTextData().GetComment(1305);
        }

        // The repair cost spreads the level-adjusted price, price * (1 + 0.2 per level above 1),
        // over max durability and charges per missing point. Price 1000, level 3, max 100 and
        // current 60 give 1400 / 100 * 40 = 560. A weapon at full durability costs 0.
        int nPrice = DataManager.Instance.GetWeaponData().GetPrice(nID);

        if (nMaxDurability <= nCurrentDurability)
        {
            m_nRepairCost = 0;
        }
        else
        {
            m_nRepairCost = (int)((((float)nPrice + nPrice * ((float)nCurrentLevel - 1) * 0.2f) / (float)nMaxDurability) * (float)(nMaxDurability - nCurrentDurability));
        }

        m_lbRepairCost.text = m_nRepairCost.ToString();
    }

    /// <summary>
    /// Restores the overview panel that OnEquipItemInfo hid.
    /// </summary>
    public void OnEquipItemInfoClose()
    {
        m_objOverview.SetActive(true);
        m_objOverviewPopup.SetActive(false);
    }

    /// <summary>
    /// Repairs the weapon in the slot stored by OnEquipItemInfo, for the cost it computed, so the
    /// popup must have been opened first.
    /// </summary>
    public void OnEquipItemRepair()
    {
        int nID = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nID;
        int nCurrentLevel = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nLevel;        
        int nMaxDurability = DataManager.Instance.GetWeaponData().GetDurability(nID);

        // A cost of 0 means the weapon is already at full durability.
        if (m_nRepairCost <= 0)
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1005);
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1005);

            SetMessageBox(true, MessageBoxType.e_None, m_strMessage);
            return;
        }

        // The repair goes ahead only when CalcBuyItem accepts the cost.
        if (!CalcBuyItem(m_nRepairCost))
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1006);
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1006);

            SetMessageBox(true, MessageBoxType.e_None, m_strMessage);
            return;
        }

        // Every inventory copy with this id is restored too, matching how the start handlers apply
        // wear to them.
        for (int i = 0; i < Character.MAX_INVENTORY_WEAPONS; i++)
        {
            if (DataManager.Instance.GetAccount().m_InventoryWeapons[i].nID == nID)
            {
                DataManager.Instance.GetAccount().m_InventoryWeapons[i].nDurability = nMaxDurability;
            }
        }

        DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nDurability = nMaxDurability;

        m_lbOverviewWeaponDur.text = nMaxDurability.ToString() + "/" + nMaxDurability.ToString();

        RefreshOverviewEquipInfo();

        // The cost is recomputed from the repaired durability, which now equals the maximum, so it
        // becomes 0 and a second press shows the already-repaired message.
        int nCurrentDurability = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nDurability;
        int nPrice = DataManager.Instance.GetWeaponData().GetPrice(nID);

        if (nMaxDurability <= nCurrentDurability)
        {
            m_nRepairCost = 0;
        }
        else
        {
            m_nRepairCost = (int)((((float)nPrice + (float)nPrice * ((float)nCurrentLevel - 1) * 0.2f) / (float)nMaxDurability) * (float)(nMaxDurability - nCurrentDurability));
        }

        m_lbRepairCost.text = m_nRepairCost.ToString();

        // Saved so both the repair and the payment persist.
        DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
        DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
    }

    /// <summary>
    /// Repairs the weapon by watching a reward video. The repair comes with the video's reward,
    /// so nothing is changed here.
    /// </summary>
    public void OnEquipItemRepairAD()
    {
        // Uses the cost left by OnEquipItemInfo, so a weapon at full durability is refused before
        // any video is shown.
        if (m_nRepairCost <= 0)
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1005);
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1005);

            SetMessageBox(true, MessageBoxType.e_None, m_strMessage);
            return;
        }

        OnClickAddMobShowRewardVideo(ADS_REWARD.e_REPAIR_WEAPON);
    }
}
