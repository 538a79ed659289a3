/*
 * Handles lobby button presses for weapon enchanting, the inventory and equipped-slot panels,
 * character preview and selection, and the weapon and gold shops, all reading and changing the
 * account held by DataManager.Instance. Buying and enchanting follow the same pattern: the balance
 * is tested first, the cost is charged (through CalcBuyItem or the account's Add/Remove calls),
 * and the result is then saved to the save file or reported to the server through
 * PHP.Instance.SendPacket. Fields such as m_nEnchantID, m_nBuyWeaponID and m_nSelectCharacter
 * carry the chosen weapon or character from the handler that opens a popup to the one that
 * confirms or closes it. Most messages are picked by m_eLanguageOption, using the _kr lookup for
 * Korean and the plain lookup otherwise, and are shown through SetMessageBox.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

using UnityEngine.Purchasing;

public partial class LobbyScene : MonoBehaviour, IStoreListener
{
    #region [-] InventoryWeapon
    /// <summary>
    /// Enchants the inventory weapon whose ID is m_nEnchantID. The pressed button chooses gold or
    /// cash, and the weapon type's enchant material is also consumed. The checks run in a fixed
    /// order: the max level is rejected first, then a short balance, then a missing or short
    /// material stack. Only after all of them pass are the items taken, the money charged and the
    /// level raised. Gold enchants roll for success after the items and money are spent, while cash
    /// enchants always succeed.
    /// </summary>
    public void OnPressEnchantItem(GameObject Button)
    {
        // Index into m_InventoryWeapons of the weapon being enchanted; the loop keeps the last
        // slot whose ID matches and stays -1 if none does.
        int nSelectInvenWeapon = -1;

        for (int i = 0; i < Character.MAX_INVENTORY_WEAPONS; ++i)
        {
            if (m_nEnchantID == DataManager.Instance.GetAccount().m_InventoryWeapons[i].nID)
                nSelectInvenWeapon = i;
        }

        WEAPON_TYPE eType = DataManager.Instance.GetWeaponData().GetType(m_nEnchantID);
        int nLevel = DataManager.Instance.GetAccount().m_InventoryWeapons[nSelectInvenWeapon].nLevel;
        int nPrice = DataManager.Instance.GetWeaponData().GetPrice(m_nEnchantID);

        // Costs start from the weapon's listed price: gold at the full price, cash at a tenth of
        // it by integer division (a price of 1005 gives 100), and two enchant items.
        float fNeedBuyGold = nPrice;
        float fNeedBuyCash = nPrice / 10;
        float fNeedBuyItem = 2;

        // 강화 재료 값 갱신
        for (int i = 0; i < nLevel; ++i)
        {
            // Each current level multiplies all three costs by 1.2, so the cost is base ×
            // 1.2^level; a price of 1000 at level 3 has a factor of 1.728, giving 1728 gold, 172.8
            // cash and 3.456 items before truncation.
            fNeedBuyGold *= 1.2f;
            fNeedBuyCash *= 1.2f;
            fNeedBuyItem *= 1.2f;
        }

        // The casts truncate the fractions, so the example above charges 1728 gold, 172 cash and 3
        // items.
        int nNeedGold       = (int)fNeedBuyGold;
        int nNeedCash       = (int)fNeedBuyCash;
        int nNeedEnchatItem = (int)fNeedBuyItem;

        // nNeedMoney and bCash are set by the button branch below and then passed to CalcBuyItem.
        int nNeedMoney = 0;
        bool bCash = false;
        // Each weapon type has its own enchant material in the shop item list, picked by the chain
        // below.
        int nItemID = 0;
        
        if (eType == WEAPON_TYPE.e_PISTOL)      nItemID = (int)SHOP_ITEM.e_1101_GunHandle;
        else if (eType == WEAPON_TYPE.e_SHOTGUN) nItemID = (int)SHOP_ITEM.e_1102_Suppressor;
        else if (eType == WEAPON_TYPE.e_AK47)    nItemID = (int)SHOP_ITEM.e_1103_FreeFloat;
        else if (eType == WEAPON_TYPE.e_M4)      nItemID = (int)SHOP_ITEM.e_1104_Sight;
        else if (eType == WEAPON_TYPE.e_UZI)     nItemID = (int)SHOP_ITEM.e_1105_Magazine;
        else if (eType == WEAPON_TYPE.e_RIPLE)   nItemID = (int)SHOP_ITEM.e_1106_Magazin2;
        else if (eType == WEAPON_TYPE.e_SNIPER)  nItemID = (int)SHOP_ITEM.e_1107_Chamber;

        // Level 10 is the cap: at or above it nothing is charged and only the max-level message is
        // shown.
        if (nLevel >= 10)
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.ALREADY_MAX_ENCHANT_LEVEL);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.ALREADY_MAX_ENCHANT_LEVEL);
            }


            SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
            return;
        }

        // The button's GameObject name chooses the currency; the gold branch compares the cost
        // against gold alone.
        if (Button.name == "ib_GoldEnchant_Button")
        {
            bCash = false;
            nNeedMoney = nNeedGold;

            if (DataManager.Instance.GetAccount().GetGold() < nNeedGold)
            {
                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.NOT_ENOUGH_GOLD);
                }
                else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.NOT_ENOUGH_GOLD);
                }
                SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
                return;
            }
        }
        else if (Button.name == "ib_CashEnchant_Button")
        {
            bCash = true;
            nNeedMoney = nNeedCash;

            // Cash enchants accept paid and free cash together, so 100 cash plus 80 free cash
            // covers a cost of 172.
            if (DataManager.Instance.GetAccount().GetCash() + DataManager.Instance.GetAccount().GetFreeCash() < nNeedCash)
            {
                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.NOT_ENOUGH_CASH);
                }
                else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.NOT_ENOUGH_CASH);
                }
                SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
                return;
            }
        }

        // Counts the slots passed before the material is found; because the break skips the
        // increment, it ends below MAX_INVENTORY_ITEMS only when a matching stack was found and
        // reduced.
        int nItemIndex = 0;

        // Only the first slot holding the material is checked; if that stack is too small, the
        // method returns even when a later slot holds more.
        for (int i = 0; i < Character.MAX_INVENTORY_ITEMS; ++i)
        {
            if (DataManager.Instance.GetAccount().m_InventoryItems[i].nID == nItemID)
            {
                if (DataManager.Instance.GetAccount().m_InventoryItems[i].nStack < nNeedEnchatItem)
                {
                    if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                    {
                        m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.NOT_ENOUGH_ITEM);
                    }
                    else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                    {
                        m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.NOT_ENOUGH_ITEM);
                    }
                    SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
                    return;
                }
                else
                {
                    // Items are removed here, before the money is charged and before the gold
                    // roll, so a failed gold enchant still consumes them.
                    DataManager.Instance.GetAccount().m_InventoryItems[i].nStack -= nNeedEnchatItem;

                    // An emptied stack frees its slot by setting the ID to 0, the value this file
                    // treats as an empty slot.
                    if (DataManager.Instance.GetAccount().m_InventoryItems[i].nStack <= 0)
                    {
                        DataManager.Instance.GetAccount().m_InventoryItems[i].nID = 0;
                    }

                    break;
                }
            }

            ++nItemIndex;
        }

        // Reaching the end of the loop means no slot held the material at all.
        if (nItemIndex >= Character.MAX_INVENTORY_ITEMS)
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.NOT_ENOUGH_ITEM);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.NOT_ENOUGH_ITEM);
            }
            SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
            return;
        }

        // Money is charged only after every check has passed and the items have been taken.
        CalcBuyItem(nNeedMoney, bCash);

        if (Button.name == "ib_GoldEnchant_Button")
        {
            // Random.Range with int arguments excludes the upper bound, so nRand runs from 0 to
            // 99.
            int nRand = Random.Range(0, 100);

            // The success chance is 100 − (level − 2) × 10 percent. Levels 1 and 2 give 110 and
            // 100 and always succeed, level 3 gives 90 percent, and level 9 gives 30 percent.
            if (nRand < (100 - ((nLevel - 2) * 10)))
            {
                DataManager.Instance.GetAccount().m_InventoryWeapons[nSelectInvenWeapon].nLevel++;
            }
            else
            {
                // On failure the level is unchanged and the method returns before the save step
                // below runs.
                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.ENCHANT_FAILED);
                }
                else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.ENCHANT_FAILED);
                }

                SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
                return;
            }
        }
        else if (Button.name == "ib_CashEnchant_Button")
        {
            // Cash enchants skip the roll and always raise the level.
            DataManager.Instance.GetAccount().m_InventoryWeapons[nSelectInvenWeapon].nLevel++;
        }

        // The level is re-read after the increment so the label, the equipped copy and the success
        // message all use the new value.
        nLevel = DataManager.Instance.GetAccount().m_InventoryWeapons[nSelectInvenWeapon].nLevel;
        m_lbInvenWeaponLv.text = "Lv." + nLevel.ToString();

        RefreshInvenInfoWeapon(m_nEnchantID);

        // The inventory weapon's nSlot indexes m_EquipWeapon. The equipped copy keeps its own
        // level, so it is updated only when that slot holds this same weapon ID, and then the
        // equipped panel is redrawn.
        if (DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[DataManager.Instance.GetAccount().m_InventoryWeapons[nSelectInvenWeapon].nSlot].nID == m_nEnchantID)
        {
            DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[DataManager.Instance.GetAccount().m_InventoryWeapons[nSelectInvenWeapon].nSlot].nLevel = nLevel;
            RefreshIventroyEquipedWeaponInfo();
        }
        // The account is copied into the save data before writing, so the file holds both the
        // raised level and the reduced item stack.
        DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
        DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);

        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.ENCHANT_SUCCEED);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.ENCHANT_SUCCEED);
        }
        SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
    }

    /// <summary>
    /// Closes the enchant popup and rebuilds the inventory grid, clearing it first so entries are
    /// not added twice. Slot 0 asks for the weapon list with true, slots 1 and 2 with false, and
    /// any other m_nSelectedSlot leaves the grid empty.
    /// </summary>
    public void OnPressEnchantClose()
    {
        m_objInvenItemList.SetActive(true);
        m_objInventoryWeaponInfoPopup.SetActive(false);

        if (m_objInvenItemGrid.GetComponent<InventoryItemAddList>().GetInventoryCount() > 0)
        {
            m_objInvenItemGrid.GetComponent<InventoryItemAddList>().RemoveAllInventoryList();
        }

        if (m_nSelectedSlot == 0)
        {
            m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryWeaponList(true);
        }
        else if (m_nSelectedSlot == 1)
        {
            m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryWeaponList(false);
        }
        else if (m_nSelectedSlot == 2)
        {
            m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryWeaponList(false);
        }
    }
    #endregion

    #region [-] InventoryItem
    /// <summary>
    /// Uses the same close-and-rebuild steps for the item info popup; slots 0, 1 and 2 all build
    /// the item list, and any other value leaves it empty.
    /// </summary>
    public void OnPressItemInfoClose()
    {
        m_objInvenItemList.SetActive(true);
        m_objInventoryItemInfoPopup.SetActive(false);

        if (m_objInvenItemGrid.GetComponent<InventoryItemAddList>().GetInventoryCount() > 0)
        {
            m_objInvenItemGrid.GetComponent<InventoryItemAddList>().RemoveAllInventoryList();
        }

        if (m_nSelectedSlot == 0)
        {
            m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryItemList();
        }
        else if (m_nSelectedSlot == 1)
        {
            m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryItemList();
        }
        else if (m_nSelectedSlot == 2)
        {
            m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryItemList();
        }
    }
    #endregion

    #region [-] Inventory
    /// <summary>
    /// Fills the three equipped weapon slots (pistol, primary, backup) with picture, level,
    /// durability and stats scaled by each weapon's level. The local arrays hold three entries, so
    /// Character.MAX_WEAPON_SLOT must not exceed three.
    /// </summary>
    private void RefreshIventroyEquipedWeaponInfo()
    {
        int[] nWeaponID         = new int[3] { 0, 0, 0 };
        int[] nWeaponLV         = new int[3] { 0, 0, 0 };
        int[] nDurataing        = new int[3] { 0, 0, 0 };
        int[] nDurataingOri     = new int[3] { 0, 0, 0 };


        string[] strPicName     = new string[3] { "", "", "" };
        string[] strWeaponStat  = new string[3] { "", "", "" };

        for (int i = 0; i < Character.MAX_WEAPON_SLOT; ++i)
        {
            nWeaponID[i]    = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nID;
            nWeaponLV[i]    = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nLevel;
            nDurataing[i]   = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nDurability;

            // The table durability is the maximum shown after the slash, next to the weapon's
            // current durability.
            nDurataingOri[i]= DataManager.Instance.GetWeaponData().GetDurability(nWeaponID[i]);

            strPicName[i]   = DataManager.Instance.GetWeaponData().GetPicture(nWeaponID[i]);
            // Level 1 shows base values, and each level above it adds 10 percent max bullets; 30
            // bullets at level 5 shows 30 × 1.4 = 42.
            strWeaponStat[i]= "Max Bullet: " + (int)(DataManager.Instance.GetWeaponData().GetBullet(nWeaponID[i]) * (1.0f + (nWeaponLV[i] - 1) * 0.1f));
            strWeaponStat[i]+= "     Magagines: " +  DataManager.Instance.GetWeaponData().GetMagazine(nWeaponID[i]) + "\n";
            // Reload and refire times shrink by 5 percent per level above 1 and are shown to two
            // decimals; level 5 multiplies them by 0.8.
            strWeaponStat[i]+= "Reload: " + (DataManager.Instance.GetWeaponData().GetReload(nWeaponID[i]) * (1.0f - (nWeaponLV[i] - 1) * 0.05f)).ToString("N2");
            strWeaponStat[i]+= "     Refire: " + (DataManager.Instance.GetWeaponData().GetRefire(nWeaponID[i]) * (1.0f - (nWeaponLV[i] - 1) * 0.05f)).ToString("N2") + "\n";
            // Damage is shown as a range of 90 to 110 percent of base, each end raised 5 percent
            // per level above 1; base 20 at level 3 gives 18 × 1.1 = 19.8 → 19 and 22 × 1.1 = 24.2
            // → 24.
            strWeaponStat[i]+= "Damage: " + (int)(DataManager.Instance.GetWeaponData().GetDamage(nWeaponID[i]) * 0.9f * (1.0f + (nWeaponLV[i] - 1) * 0.05f));
            strWeaponStat[i]+= "-" + (int)(DataManager.Instance.GetWeaponData().GetDamage(nWeaponID[i]) * 1.1f * (1.0f + (nWeaponLV[i] - 1) * 0.05f));
            // Accuracy gains one point and critical half a point per level above 1.
            strWeaponStat[i]+= "     Accurate: " + (DataManager.Instance.GetWeaponData().GetAccurate(nWeaponID[i]) + (nWeaponLV[i] - 1)) + "%\n";
            strWeaponStat[i]+= "Critical: " + (DataManager.Instance.GetWeaponData().GetCritical(nWeaponID[i]) + (nWeaponLV[i] - 1) * 0.50f) + "%";
            strWeaponStat[i]+= "     Range: " + DataManager.Instance.GetWeaponData().GetDamageRange(nWeaponID[i]);
        }

        // Every slot is first reset to the empty look and is overwritten below only if its ID is
        // above 0, so an unequipped slot never keeps an earlier weapon's display.
        m_sprInvenPistol .spriteName = "Gun_Empty";
        m_sprInvenPrimary.spriteName = "Gun_Empty";
        m_sprInvenBackup .spriteName = "Gun_Empty";

        m_lbInvenPistolLv.text = "Not Equiped";
        m_lbInvenPrimaryLv.text = "Not Equiped";
        m_lbInvenBackupLv.text = "Not Equiped";

        m_lbInvenPistolDur.text = string.Empty;
        m_lbInvenPrimaryDur.text = string.Empty;
        m_lbInvenBackupDur.text = string.Empty;

        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.NOT_EQUIPED);
            m_lbInvenPistolState.text = m_strMessage;
            m_lbInvenPrimaryState.text = m_strMessage;
            m_lbInvenBackupState.text = m_strMessage;

        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.NOT_EQUIPED);
            m_lbInvenPistolState.text = m_strMessage;
            m_lbInvenPrimaryState.text = m_strMessage;
            m_lbInvenBackupState.text = m_strMessage;
        }

        // Slot 0 is the pistol, 1 the primary and 2 the backup; picture names get the "Gun_"
        // sprite prefix.
        if (nWeaponID[0] > 0)
        {
            m_sprInvenPistol .spriteName = "Gun_" + strPicName[0];
            m_lbInvenPistolLv.text = "Lv." + nWeaponLV[0].ToString();
            m_lbInvenPistolDur.text = nDurataing[0] + "/" + nDurataingOri[0];
            m_lbInvenPistolState.text = strWeaponStat[0];
        }

        if (nWeaponID[1] > 0)
        {
            m_sprInvenPrimary.spriteName = "Gun_" + strPicName[1];
            m_lbInvenPrimaryLv.text = "Lv." + nWeaponLV[1].ToString();
            m_lbInvenPrimaryDur.text = nDurataing[1] + "/" + nDurataingOri[1];
            m_lbInvenPrimaryState.text = strWeaponStat[1];
        }

        if (nWeaponID[2] > 0)
        {
            m_sprInvenBackup .spriteName = "Gun_" + strPicName[2];
            m_lbInvenBackupLv.text = "Lv." + nWeaponLV[2].ToString();
            m_lbInvenBackupDur.text = nDurataing[2] + "/" + nDurataingOri[2];
            m_lbInvenBackupState.text = strWeaponStat[2];
        }
    }

    /// <summary>
    /// Follows the same pattern for equipped items: it gathers each slot's ID, stack and table
    /// stack, then resets every slot to empty and fills the slots whose ID is above 0. strPicName
    /// and strItemName hold three entries, so Character.MAX_ITEM_SLOT must not exceed three.
    /// </summary>
    private void RefreshIventroyEquipedItemInfo()
    {
        int[] nItemID    = new int[Character.MAX_ITEM_SLOT];
        int[] nItemStack = new int[Character.MAX_ITEM_SLOT];
        int[] nItemStackOri = new int[Character.MAX_ITEM_SLOT];

        string[] strPicName  = new string[3] { "", "", "" };
        string[] strItemName = new string[3] { "", "", "" };

        for (int i = 0; i < Character.MAX_ITEM_SLOT; ++i)
        {
            nItemID[i]    = DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nID;
            nItemStack[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nStack;

            // The table stack is the maximum shown after the slash, as in "2/5".
            nItemStackOri[i] = DataManager.Instance.GetItemData().GetStack(nItemID[i]);

            strPicName[i] = DataManager.Instance.GetItemData().GetPicture(nItemID[i]);

            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                strItemName[i] = DataManager.Instance.GetItemData().GetNameKr(nItemID[i]);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                strItemName[i] = DataManager.Instance.GetItemData().GetName(nItemID[i]);
            }
        }

        for (int i = 0; i < Character.MAX_ITEM_SLOT; ++i)
        {
            m_sprItemSlotPic[i].spriteName = "Gun_Empty";
            m_lbItemSlotStacks[i].text = string.Empty;

            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.NOT_EQUIPED);
                m_lbItemSlotName[i].text = m_strMessage; ;
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.NOT_EQUIPED);
                m_lbItemSlotName[i].text = m_strMessage; ;
            }

            if (nItemID[i] > 0)
            {
                // Item pictures are used as sprite names directly, without the "Gun_" prefix that
                // weapons get.
                m_sprItemSlotPic[i].spriteName  = strPicName[i];
                m_lbItemSlotName[i].text        = strItemName[i];
                m_lbItemSlotStacks[i].text      = nItemStack[i] + "/" + nItemStackOri[i];
            }
        }
    }
    #endregion

    #region [-] Character

    /// <summary>
    /// Opens a character's info popup by hiding all four lobby models and showing only the chosen
    /// one, enlarged, at the popup position. The model's previous scale is kept in
    /// m_vecPrvCharScale so OnPressCharacterInfoClose can restore it. m_nSelectCharacter records
    /// the choice for the select and close handlers.
    /// </summary>
    public void OnPressCharacterInfoPopup(GameObject Button)
    {
        m_objPlayer_01.SetActive(false);
        m_objPlayer_02.SetActive(false);
        m_objPlayer_03.SetActive(false);
        m_objPlayer_04.SetActive(false);

        // These are the defaults for an unlocked character, and the bracketed hex codes set the
        // label's text colour. The locked branches below replace them with an unlock price and a
        // currency icon.
        m_lbSelectButtonText.text = "[ffffff]Select";
        m_sprUnlockMoneyIcon.enabled = false;

        // Character 0 has no unlock check and always shows Select.
        if (Button.name == "ib_SelectChar01")
        {
            m_nSelectCharacter = 0;

            m_objPlayer_01.SetActive(true);
            m_vecPrvCharScale = m_objPlayer_01.transform.localScale;
            m_objPlayer_01.transform.localScale = new Vector3(85f, 85f, 85f);
            m_objPlayer_01.transform.localPosition = m_vecPopupInfoCharPos;

            m_lbCharacterPopup_Name.text = "Name : " + DataManager.Instance.GetPlayerData().GetName((int)CHARACTER.e_1001_agent_astefanita);

            if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_lbCharacterPopup_Info.text = "Character Info.\n\n" + DataManager.Instance.GetPlayerData().GetComment((int)CHARACTER.e_1001_agent_astefanita);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_lbCharacterPopup_Info.text = "캐릭터 정보\n\n" + DataManager.Instance.GetPlayerData().GetComment_kr((int)CHARACTER.e_1001_agent_astefanita);
            }
        }
        else if (Button.name == "ib_SelectChar02")
        {
            m_nSelectCharacter = 1;

            m_objPlayer_02.SetActive(true);
            m_vecPrvCharScale = m_objPlayer_02.transform.localScale;
            m_objPlayer_02.transform.localScale = new Vector3(85f, 85f, 85f);
            m_objPlayer_02.transform.localPosition = m_vecPopupInfoCharPos;

            m_lbCharacterPopup_Name.text = "Name : " + DataManager.Instance.GetPlayerData().GetName((int)CHARACTER.e_1002_agent_hasmira);

            if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_lbCharacterPopup_Info.text = "Character Info.\n\n" + DataManager.Instance.GetPlayerData().GetComment((int)CHARACTER.e_1002_agent_hasmira);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_lbCharacterPopup_Info.text = "캐릭터 정보\n\n" + DataManager.Instance.GetPlayerData().GetComment_kr((int)CHARACTER.e_1002_agent_hasmira);
            }

            if (!DataManager.Instance.GetAccount().m_bOpenCharacter[1])
            {
                // Locked character 1 shows a gold price, and characters 2 and 3 show cash prices;
                // these strings are display only, and no charge is made in this method.
                m_lbSelectButtonText.text = "[ffffff]Unlock\n[ffff50]30,000";
                m_sprUnlockMoneyIcon.enabled = true;
                m_sprUnlockMoneyIcon.spriteName = "ui_gold";
            }
        }
        else if (Button.name == "ib_SelectChar03")
        {
            m_nSelectCharacter = 2;

            m_objPlayer_03.SetActive(true);
            m_vecPrvCharScale = m_objPlayer_03.transform.localScale;
            // This model gets a narrower X scale than the other three.
            m_objPlayer_03.transform.localScale = new Vector3(70f, 85f, 85f);
            m_objPlayer_03.transform.localPosition = m_vecPopupInfoCharPos;

            m_lbCharacterPopup_Name.text = "Name : " + DataManager.Instance.GetPlayerData().GetName((int)CHARACTER.e_1003_doctor_francis);

            if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_lbCharacterPopup_Info.text = "Character Info.\n\n" + DataManager.Instance.GetPlayerData().GetComment((int)CHARACTER.e_1003_doctor_francis);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_lbCharacterPopup_Info.text = "캐릭터 정보\n\n" + DataManager.Instance.GetPlayerData().GetComment_kr((int)CHARACTER.e_1003_doctor_francis);
            }

            if (!DataManager.Instance.GetAccount().m_bOpenCharacter[2])
            {
                m_lbSelectButtonText.text = "[ffffff]Unlock\n[50C8ff]5,000";
                m_sprUnlockMoneyIcon.enabled = true;
                m_sprUnlockMoneyIcon.spriteName = "ui_cash";
            }
        }
        else if (Button.name == "ib_SelectChar04")
        {
            m_nSelectCharacter = 3;

            m_objPlayer_04.SetActive(true);
            m_vecPrvCharScale = m_objPlayer_04.transform.localScale;
            m_objPlayer_04.transform.localScale = new Vector3(85f, 85f, 85f);
            m_objPlayer_04.transform.localPosition = m_vecPopupInfoCharPos;

            m_lbCharacterPopup_Name.text = "Name : " + DataManager.Instance.GetPlayerData().GetName((int)CHARACTER.e_1004_marine_evangeline);

            if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_lbCharacterPopup_Info.text = "Character Info.\n\n" + DataManager.Instance.GetPlayerData().GetComment((int)CHARACTER.e_1004_marine_evangeline);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_lbCharacterPopup_Info.text = "캐릭터 정보\n\n" + DataManager.Instance.GetPlayerData().GetComment_kr((int)CHARACTER.e_1004_marine_evangeline);
            }

            if (!DataManager.Instance.GetAccount().m_bOpenCharacter[3])
            {
                m_lbSelectButtonText.text = "[ffffff]Unlock\n[50C8ff]7,000";
                m_sprUnlockMoneyIcon.enabled = true;
                m_sprUnlockMoneyIcon.spriteName = "ui_cash";
            }
        }

        m_objCharacterMenu.SetActive(false);
        m_objCharacterPopupInfo.SetActive(true);
    }

    /// <summary>
    /// Reverses OnPressCharacterInfoPopup by returning all four models to their lobby positions.
    /// Only the selected model gets m_vecPrvCharScale back, because only it was rescaled.
    /// </summary>
    public void OnPressCharacterInfoClose()
    {
        m_objCharacterPopupInfo.SetActive(false);
        m_objCharacterMenu.SetActive(true);

        m_objPlayer_01.SetActive(true);
        m_objPlayer_02.SetActive(true);
        m_objPlayer_03.SetActive(true);
        m_objPlayer_04.SetActive(true);

        m_objPlayer_01.transform.localPosition = m_vecLobbyCharPos01;
        m_objPlayer_02.transform.localPosition = m_vecLobbyCharPos02;
        m_objPlayer_03.transform.localPosition = m_vecLobbyCharPos03;
        m_objPlayer_04.transform.localPosition = m_vecLobbyCharPos04;

        if (m_nSelectCharacter == 0)
        {
            m_objPlayer_01.transform.localScale = m_vecPrvCharScale;
        }
        else if (m_nSelectCharacter == 1)
        {
            m_objPlayer_02.transform.localScale = m_vecPrvCharScale;
        }
        else if (m_nSelectCharacter == 2)
        {
            m_objPlayer_03.transform.localScale = m_vecPrvCharScale;
        }
        else if (m_nSelectCharacter == 3)
        {
            m_objPlayer_04.transform.localScale = m_vecPrvCharScale;
        }        
    }

    /// <summary>
    /// Confirms the character in m_nSelectCharacter. Character 0 and unlocked characters close the
    /// popup, apply the choice locally with SetSelectCharacter and report it to the server with the
    /// device identifier and the index as type. A locked character instead opens a yes/no box
    /// tagged e_BuyChar, joining the general purchase question with that character's unlock text.
    /// </summary>
    public void OnPressCharacterSelect()
    {
        if (m_nSelectCharacter < 1)
        {
            OnPressCharacterInfoClose();
            SetSelectCharacter(m_nSelectCharacter);
            PHP.Instance.SendPacket("http://lobby-server.example/l4dfps/characterselect.php?id=" + DataManager.Instance.GetIdentifier() + "&type=" + m_nSelectCharacter.ToString(), true);
        }
        else
        {
            // m_bOpenCharacter is indexed by the same 0–3 character number used throughout this
            // region.
            if (!DataManager.Instance.GetAccount().m_bOpenCharacter[m_nSelectCharacter])
            {
                string strUnlockCondition = string.Empty;

                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                {
                    if (m_nSelectCharacter == 1)        strUnlockCondition = DataManager.Instance.GetTextData().GetComment_kr(TEXT.YESNO_BUY_2001);
                    else if (m_nSelectCharacter == 2)   strUnlockCondition = DataManager.Instance.GetTextData().GetComment_kr(TEXT.YESNO_BUY_2002);
                    else if (m_nSelectCharacter == 3)   strUnlockCondition = DataManager.Instance.GetTextData().GetComment_kr(TEXT.YESNO_BUY_2003);
                }
                else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                {
                    if (m_nSelectCharacter == 1)        strUnlockCondition = DataManager.Instance.GetTextData().GetComment(TEXT.YESNO_BUY_2001);
                    else if (m_nSelectCharacter == 2)   strUnlockCondition = DataManager.Instance.GetTextData().GetComment(TEXT.YESNO_BUY_2002);
                    else if (m_nSelectCharacter == 3)   strUnlockCondition = DataManager.Instance.GetTextData().GetComment(TEXT.YESNO_BUY_2003);
                }

                // Hides the previewed model while the confirmation box is up; the popup is hidden
                // too, and the model keeps its popup scale and position.
                if (m_nSelectCharacter == 0)        m_objPlayer_01.SetActive(false);
                else if (m_nSelectCharacter == 1)   m_objPlayer_02.SetActive(false);
                else if (m_nSelectCharacter == 2)   m_objPlayer_03.SetActive(false);
                else if (m_nSelectCharacter == 3)   m_objPlayer_04.SetActive(false);

                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.YESNO_BUYCHAR);
                }
                else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.YESNO_BUYCHAR);
                }
                SetMessageBox(true, MessageBoxType.e_YESNO, m_strMessage + "\n" + strUnlockCondition, MESSAGE_TYPE.e_BuyChar);

                m_objCharacterPopupInfo.SetActive(false);
            }
            else
            {
                OnPressCharacterInfoClose();
                SetSelectCharacter(m_nSelectCharacter);
                PHP.Instance.SendPacket("http://lobby-server.example/l4dfps/characterselect.php?id=" + DataManager.Instance.GetIdentifier() + "&type=" + m_nSelectCharacter.ToString(), true);
            }
        }
    }

    #region [ lobby character button ]

    /// <summary>
    /// These lobby buttons change the local selection directly, with no unlock check and no server
    /// report.
    /// </summary>
    public void OnPressSelectChar01Button()
    {
        SetSelectCharacter(0);
    }

    public void OnPressSelectChar02Button()
    {
        SetSelectCharacter(1);
    }

    public void OnPressSelectChar03Button()
    {
        SetSelectCharacter(2);
    }

    public void OnPressSelectChar04Button()
    {
        SetSelectCharacter(3);
    }
    #endregion
    #endregion

    #region [-] OpenWeaponItem
    /// <summary>
    /// Opens the store popup for one weapon, taking the weapon name as the button name after its
    /// first three characters. A button named "ib_" plus a weapon name therefore looks up that
    /// name. m_nBuyWeaponID is stored for OnPressBuyWeaponItem.
    /// </summary>
    public void OnPressOpenWeaponItem(GameObject Button)
    {
        // One flag drives both objects, so the list and the popup are never active together.
        m_bStoreWeponListEnable = false;
        m_objStoreWeaponList.SetActive(m_bStoreWeponListEnable);
        m_objStoreWeaponPopup.SetActive(!m_bStoreWeponListEnable);

        string strWeaponName = Button.name.Substring(3);
        int nWeaponID       = DataManager.Instance.GetWeaponData().GetID(strWeaponName);
        string strWeaponPic = "Gun_" + DataManager.Instance.GetWeaponData().GetPicture(nWeaponID);
        string strWeaponPrice = DataManager.Instance.GetWeaponData().GetPrice(nWeaponID).ToString();

        // Store stats are the table's base values, unlike the level-scaled values on the equipped
        // panel; damage is shown as 90 to 110 percent of base.
        string strWeaponState   = "- Max Bullet : " + DataManager.Instance.GetWeaponData().GetBullet(nWeaponID).ToString() + "\n";
        strWeaponState += "- Magargines : " + DataManager.Instance.GetWeaponData().GetMagazine(nWeaponID).ToString() + "\n";
        strWeaponState += "- Reload : " + DataManager.Instance.GetWeaponData().GetReload(nWeaponID).ToString() + "/s\n";
        strWeaponState += "- Refire : " + DataManager.Instance.GetWeaponData().GetRefire(nWeaponID).ToString() + "/s\n";
        strWeaponState += "- Damage : " + (DataManager.Instance.GetWeaponData().GetDamage(nWeaponID) * 0.9f).ToString() + "-" + (DataManager.Instance.GetWeaponData().GetDamage(nWeaponID) * 1.1f).ToString() + "\n";
        strWeaponState += "- Accurate : " + DataManager.Instance.GetWeaponData().GetAccurate(nWeaponID).ToString() + "\n";
        strWeaponState += "- Critical : " + DataManager.Instance.GetWeaponData().GetCritical(nWeaponID).ToString() + "%\n";
        strWeaponState += "- Range : " + DataManager.Instance.GetWeaponData().GetDamageRange(nWeaponID).ToString() + "%";

        m_nBuyWeaponID          = nWeaponID;
        m_lbStoreWeaponName.text= strWeaponName;
        m_lbStoreWeaponPrice.text = strWeaponPrice;
        m_lbStoreWeaponState.text = strWeaponState;
        m_sprStoreWeaponPic.spriteName = strWeaponPic;
    }

    public void OnPressCloseWeponItem()
    {
        m_bStoreWeponListEnable      = true;
        m_objStoreWeaponList.SetActive(m_bStoreWeponListEnable);
        m_objStoreWeaponPopup.SetActive(!m_bStoreWeponListEnable);
    }

    public void OnPressBuyWeaponItem()
    {
        // Paid in gold only once the weapon is added; a weapon already owned is not sold again.
        int nPrice = DataManager.Instance.GetWeaponData().GetPrice(m_nBuyWeaponID);
        if (DataManager.Instance.GetAccount().GetGold() < nPrice || DataManager.Instance.GetAccount().AddInvenWeapon(m_nBuyWeaponID, 0))
            CalcBuyItem(nPrice);

        // The popup closes after the press in every case.
        OnPressCloseWeponItem();
    }
    #endregion

    #region [-] Store Base
    /// <summary>
    /// Works as a tab strip: all three tab buttons are re-enabled, then the pressed one is disabled
    /// and only its panel is shown, so the current tab cannot be pressed again. An unknown button
    /// name leaves every button enabled and the panels unchanged.
    /// </summary>
    public void OnPressStoreSubTab(GameObject Button)
    {
        m_ibRandomBoxTab.isEnabled = true;
        m_ibBuyGoldTab.isEnabled = true;
        m_ibBuyCashTab.isEnabled = true;

        if (Button.name == "ib_storeRandomBox")
        {
            m_objStoreTabRandomBox.SetActive(true);
            m_objStoreTabBuyGold.SetActive(false);
            m_objStoreTabBuyCash.SetActive(false);
            m_ibRandomBoxTab.isEnabled = false;
        }
        else if (Button.name == "ib_storeGold")
        {
            m_objStoreTabRandomBox.SetActive(false);
            m_objStoreTabBuyGold.SetActive(true);
            m_objStoreTabBuyCash.SetActive(false);
            m_ibBuyGoldTab.isEnabled = false;
        }
        else if (Button.name == "ib_storeCash")
        {
            m_objStoreTabRandomBox.SetActive(false);
            m_objStoreTabBuyGold.SetActive(false);
            m_objStoreTabBuyCash.SetActive(true);
            m_ibBuyCashTab.isEnabled = false;
        }
    }

    /// <summary>
    /// Exchanges cash for gold when paid and free cash together cover nRemoveCash. It adds
    /// nAddGold, takes the cost from free cash first, and reports each change to the server as a
    /// separate request. The type parameter follows the account call it mirrors: 0 for gold, 1 for
    /// paid cash and 2 for free cash, with spending sent as a negative amount.
    /// </summary>
    private void CalcBuyGold(int nAddGold, int nRemoveCash)
    {
        if (DataManager.Instance.GetAccount().GetCash() + DataManager.Instance.GetAccount().GetFreeCash() >= nRemoveCash)
        {
            DataManager.Instance.GetAccount().AddGold(nAddGold);
            PHP.Instance.SendPacket("http://lobby-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0&money=" + nAddGold.ToString(), true);

            // When free cash covers the whole cost, only one type-2 request is sent.
            if (DataManager.Instance.GetAccount().GetFreeCash() >= nRemoveCash)
            {
                DataManager.Instance.GetAccount().RemoveFreeCash(nRemoveCash);
                PHP.Instance.SendPacket("http://lobby-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=2&money=" + (-nRemoveCash).ToString(), true);
            }
            else if (DataManager.Instance.GetAccount().GetFreeCash() < nRemoveCash)
            {
                // With 30 free cash against a cost of 50, 30 comes from free cash and 20 from paid
                // cash, sent as −30 with type 2 and −20 with type 1. With no free cash at all, a
                // free-cash request of 0 is still sent.
                int nRemovedFreeCash = DataManager.Instance.GetAccount().GetFreeCash();
                int nRemovedCash = nRemoveCash - nRemovedFreeCash;

                DataManager.Instance.GetAccount().RemoveFreeCash(nRemovedFreeCash);
                DataManager.Instance.GetAccount().RemoveCash(nRemovedCash);

                PHP.Instance.SendPacket("http://lobby-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=2&money=" + (-nRemovedFreeCash).ToString(), true);
                PHP.Instance.SendPacket("http://lobby-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=1&money=" + (-nRemovedCash).ToString(), true);
            }

            // This only flags the account display for refresh; nothing here redraws it directly.
            m_bRefreshAccountInfo = true;
        }
        else
        {
            // When the cash is short, nothing is added or removed and only the message is shown.
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(TEXT.NOT_ENOUGH_CASH);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(TEXT.NOT_ENOUGH_CASH);
            }
            SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
        }
    }
    #endregion
}
