/*
 * Runs the lobby shop and the daily attendance board: gold and cash pack prompts, real-money
 * purchases through Unity IAP, paid random boxes and the 28-step attendance rewards. Prices are
 * taken by CalcBuyItem, which checks the balance, debits the account, reports the change to the
 * server and saves before any reward is rolled. Random boxes and several attendance days share one
 * result panel (m_objBuyRandomItem with its picture, name and comment widgets), so whichever
 * routine runs last decides what it shows. The IAP path is split across calls:
 * InitializePurchasing registers the products, OnInitialized stores the controller that
 * OnBuyCashItem01 to 06 need, and ProcessPurchase credits cash once the store confirms.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public partial class LobbyScene : MonoBehaviour, IStoreListener
{
    #region Shop Tab Gold
    /// <summary>
    /// Handles any of the six gold-pack buttons, telling them apart by GameObject name; nothing is
    /// bought here, it only records the chosen pack in m_eBuyItemType and opens a Yes/No prompt
    /// tagged e_BuyGold.
    /// </summary>
    public void OnPressBuyGoldButton(GameObject Button)
    {
        // Stops at 300000 gold or more: the player sees text 1040 in an OK box and neither
        // m_eBuyItemType nor the prompt is set.
        if(DataManager.Instance.GetAccount().GetGold() >= 300000)
        {
            // Each text lookup here and below uses the same rule: Korean as the language option
            // reads the _kr table, any other language reads the default table; the else-if test is
            // always true whenever it is reached.
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1040);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1040);
            }
            SetMessageBox(true, MessageBoxType.e_OK, m_strMessage, MESSAGE_TYPE.e_None);
            return;
        }
        
        // Each button maps to one BUY_ITEM value and one line of pack text, 1015 to 1020 in order;
        // a button with any other name leaves m_eBuyItemType and m_strMessage as the previous call
        // left them.
        if (Button.name == "ib_Gold01_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_GOLD_1;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1015);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1015);
            }
        }
        else if(Button.name == "ib_Gold02_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_GOLD_2;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1016);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1016);
            }
        }
        else if(Button.name == "ib_Gold03_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_GOLD_3;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1017);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1017);
            }
        }
        else if (Button.name == "ib_Gold04_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_GOLD_4;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1018);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1018);
            }
        }
        else if (Button.name == "ib_Gold05_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_GOLD_5;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1019);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1019);
            }
        }
        else if (Button.name == "ib_Gold06_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_GOLD_6;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1020);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1020);
            }
        }

        // Text 1021 is appended on a new line under the pack line, so the prompt always reads pack
        // text first and the shared question second.
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_strMessage = m_strMessage + "\n" + DataManager.Instance.GetTextData().GetComment_kr(1021);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_strMessage = m_strMessage + "\n" + DataManager.Instance.GetTextData().GetComment(1021);
        }
        // The e_BuyGold message type tells the message box which purchase the answer belongs to,
        // together with m_eBuyItemType set above.
        SetMessageBox(true, MessageBoxType.e_YESNO, m_strMessage, MESSAGE_TYPE.e_BuyGold);
    }
    #endregion

    #region Shop Tab Cash
    /// <summary>
    /// Handles the six cash-pack buttons the same way as the gold ones, but with two extra gates
    /// before a pack is picked and a prompt tagged e_BuyCash.
    /// </summary>
    public void OnPressBuyCashButton(GameObject Button)
    {
        // Accounts whose location is exactly "cn" get text 1038 in an OK box and return at once,
        // so no cash pack can be chosen there.
        if (DataManager.Instance.GetAccount().GetLocation() == "cn")
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1038);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1038);
            }
            SetMessageBox(true, MessageBoxType.e_OK, m_strMessage, MESSAGE_TYPE.e_None);
            return;
        }

        // The 22000 limit compares only paid cash from GetCash; free cash from attendance or
        // spending is not counted here.
        if (DataManager.Instance.GetAccount().GetCash() >= 22000)
        {
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1039);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1039);
            }
            SetMessageBox(true, MessageBoxType.e_OK, m_strMessage, MESSAGE_TYPE.e_None);
            return;
        }

        // Buttons map to BUY_ITEM.e_CASH_1 to e_CASH_6 and texts 1022 to 1027 in order; an unknown
        // name keeps the previous choice and message.
        if (Button.name == "ib_Cash01_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_CASH_1;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1022);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1022);
            }
        }
        else if (Button.name == "ib_Cash02_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_CASH_2;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1023);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1023);
            }
        }
        else if (Button.name == "ib_Cash03_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_CASH_3;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1024);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1024);
            }
        }
        else if (Button.name == "ib_Cash04_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_CASH_4;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1025);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1025);
            }
        }
        else if (Button.name == "ib_Cash05_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_CASH_5;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1026);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1026);
            }
        }
        else if (Button.name == "ib_Cash06_BuyButton")
        {
            m_eBuyItemType = BUY_ITEM.e_CASH_6;
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1027);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_strMessage = DataManager.Instance.GetTextData().GetComment(1027);
            }
        }

        // Text 1028 is appended under the pack line before the Yes/No prompt is raised.
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_strMessage = m_strMessage + "\n" + DataManager.Instance.GetTextData().GetComment_kr(1028);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_strMessage = m_strMessage + "\n" + DataManager.Instance.GetTextData().GetComment(1028);
        }
        SetMessageBox(true, MessageBoxType.e_YESNO, m_strMessage, MESSAGE_TYPE.e_BuyCash);
    }

    /// <summary>
    /// Registers six consumable products with Unity IAP; consumable means each can be bought again
    /// and again. Initialize is asynchronous and answers through OnInitialized or
    /// OnInitializeFailed on this object.
    /// </summary>
    void InitializePurchasing()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(productID1, ProductType.Consumable);
        builder.AddProduct(productID2, ProductType.Consumable);
        builder.AddProduct(productID3, ProductType.Consumable);
        builder.AddProduct(productID4, ProductType.Consumable);
        builder.AddProduct(productID5, ProductType.Consumable);
        builder.AddProduct(productID6, ProductType.Consumable);
        // Passing this makes LobbyScene the IStoreListener that receives every purchase callback
        // below.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Stores the controller and extension provider handed back by Unity IAP; m_StoreController is
    /// assigned only here, so the OnBuyCashItem handlers need this callback to have run first.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// On failure only a log line is written; m_StoreController stays unassigned and the buy
    /// handlers have no controller to call.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed: " + error);
    }

    /// <summary>
    /// Each handler starts the store's own purchase flow for one product ID; the result arrives
    /// later in ProcessPurchase on success or OnPurchaseFailed on failure, not as a return value
    /// here.
    /// </summary>
    public void OnBuyCashItem01() { m_StoreController.InitiatePurchase(productID1); }
    public void OnBuyCashItem02() { m_StoreController.InitiatePurchase(productID2); }
    public void OnBuyCashItem03() { m_StoreController.InitiatePurchase(productID3); }
    public void OnBuyCashItem04() { m_StoreController.InitiatePurchase(productID4); }
    public void OnBuyCashItem05() { m_StoreController.InitiatePurchase(productID5); }
    public void OnBuyCashItem06() { m_StoreController.InitiatePurchase(productID6); }

    /// <summary>
    /// Only a paid purchase lands here: it credits the pack's cash (ShopBuyMoney.CHARGE_CASH_0n),
    /// reports it like every other money change and saves.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The purchased product's definition ID is matched against the six registered IDs to pick
        // the cash amount from the ShopBuyMoney constants.
        string strID = args.purchasedProduct.definition.id;
        // An ID that matches none of the six leaves nCash at 0, and the credit, report and save
        // below still run with that zero.
        int nCash = 0;
        if (strID == productID1) nCash = ShopBuyMoney.CHARGE_CASH_01;
        else if (strID == productID2) nCash = ShopBuyMoney.CHARGE_CASH_02;
        else if (strID == productID3) nCash = ShopBuyMoney.CHARGE_CASH_03;
        else if (strID == productID4) nCash = ShopBuyMoney.CHARGE_CASH_04;
        else if (strID == productID5) nCash = ShopBuyMoney.CHARGE_CASH_05;
        else if (strID == productID6) nCash = ShopBuyMoney.CHARGE_CASH_06;

        // The local account is credited first, so the saved file and the refreshed lobby display
        // already hold the new balance.
        DataManager.Instance.GetAccount().AddCash(nCash);
        // Money type 1 is paid cash, the same code CalcBuyItem uses when it debits cash, and the
        // amount is sent as a positive number.
        PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=1&money=" + nCash.ToString(), true);
        // Raising m_bRefreshAccountInfo asks the lobby to redraw the gold, cash and stamina
        // figures from the updated account.
        m_bRefreshAccountInfo = true;
        // The account is copied into the save data and written out to disk before the store is
        // told the purchase is done.
        DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
        DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), "l4dfps.bin");
        // Returning Complete tells Unity IAP the consumable has been delivered, so the store will
        // not send this purchase to ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Every failure reason ends in the same OK box with text 1041; the product and failureReason
    /// arguments are not read.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1041);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_strMessage = DataManager.Instance.GetTextData().GetComment(1041);
        }
        SetMessageBox(true, MessageBoxType.e_OK, m_strMessage, MESSAGE_TYPE.e_None);
    }
    #endregion

    #region Shop TabRandom Box
    /// <summary>
    /// Rolls one random-box prize, swaps the box tab for the result panel and fills it; callers are
    /// expected to have taken the price already, since nothing is charged here.
    /// </summary>
    void OpenRandomBoxItem(int nType = 2)
    {
        // The box tab is hidden and the result panel shown before the roll; OnPressBuyItemClose
        // swaps them back.
        m_objStoreTabRandomBox.SetActive(false);
        m_objBuyRandomItem.SetActive(true);
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbBuyItemClose.text = DataManager.Instance.GetTextData().GetComment_kr(1305);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbBuyItemClose.text = DataManager.Instance.GetTextData().GetComment(1305);
        }

        int nItemID = 0;
        // nRand is 0 to 99, so each band's width is its percentage: 15 for items 1001 to 1005, 25
        // for 1101 to 1107, 10 for the 12xx set, 15 for the 13xx set, 10 for 1501, 10 for 1401
        // with stamina and 15 for a weapon.
        int nRand = UnityEngine.Random.Range(0, 100);
        if (nRand < 15)
            nItemID = UnityEngine.Random.Range(0, 5) + 1001;
        else if (nRand < 40)
            nItemID = UnityEngine.Random.Range(0, 7) + 1101;
        else if (nRand < 50)
        {
            // Inside this 10 percent band a second roll of 0 to 9 splits it 5:3:2, so 1201 comes
            // out 5 percent overall, 1202 3 percent and 1203 2 percent.
            int nSubRand = UnityEngine.Random.Range(0, 10);
            if (nSubRand < 5)
                nItemID = 1201;
            else if (nSubRand < 8)
                nItemID = 1202;
            else
                nItemID = 1203;
        }
		else if (nRand < 65)
        {
            // This 15 percent band splits 3:3:2:2, making 1301 and 1302 each 4.5 percent overall
            // and 1303 and 1304 each 3 percent.
            int nSubRand = UnityEngine.Random.Range(0, 10);
            if (nSubRand < 3) nItemID = 1301;
            else if (nSubRand < 6) nItemID = 1302;
            else if (nSubRand < 8) nItemID = 1303;
            else nItemID = 1304;
        }
        else if (nRand < 75) nItemID = 1501;
        else if (nRand < 85)
        {
            nItemID = 1401;
            // Range(0, 3) + 1 gives 1 to 3 stamina, added to the account right away alongside
            // showing item 1401.
            int nStamina = UnityEngine.Random.Range(0, 3) + 1;
            DataManager.Instance.GetAccount().AddStamina(nStamina);
        }
        else nItemID = OpenRandomBoxWeapon(false);

        // A non-positive ID leaves the panel as it was drawn before this roll.
        if (nItemID <= 0) return;
        // Picture size comes from the item table per ID, so each prize keeps its own proportions
        // on the panel.
        m_sprBuyItemPic.spriteName = DataManager.Instance.GetItemData().GetPicture(nItemID);
        m_sprBuyItemPic.width = DataManager.Instance.GetItemData().GetWidth(nItemID);
        m_sprBuyItemPic.height = DataManager.Instance.GetItemData().GetHeight(nItemID);
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbBuyItemName.text = DataManager.Instance.GetItemData().GetNameKr(nItemID);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbBuyItemName.text = DataManager.Instance.GetItemData().GetName(nItemID);
        }
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbBuyItemComment.text = DataManager.Instance.GetItemData().GetComment_kr(nItemID);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbBuyItemComment.text = DataManager.Instance.GetItemData().GetComment(nItemID);
        }
        // Only the types listed here are put into the item inventory by this method; the stamina
        // prize was already applied above and a weapon was stored inside OpenRandomBoxWeapon.
        if (DataManager.Instance.GetItemData().GetType(nItemID) == ITEM_TYPE.e_AMMO ||
            DataManager.Instance.GetItemData().GetType(nItemID) == ITEM_TYPE.e_ENCHANT ||
            DataManager.Instance.GetItemData().GetType(nItemID) == ITEM_TYPE.e_MAGAZINE ||
            DataManager.Instance.GetItemData().GetType(nItemID) == ITEM_TYPE.e_CONSUME ||
            DataManager.Instance.GetItemData().GetType(nItemID) == ITEM_TYPE.e_GRENADE) DataManager.Instance.GetAccount().AddInvenItem(nItemID);
    }

    /// <summary>
    /// Rolls a weapon in two stages, a family and then a weapon within it, tries to add it to the
    /// account and returns its ID; by default it also draws it on the result panel.
    /// </summary>
    int OpenRandomBoxWeapon(bool bViewAquireImg = true)
    {
        int nWeaponID = 0;
        // The first roll is 0 to 24, so families come out 40 percent (20xx), 20 percent (210x), 8
        // percent (220x), 8 percent (230x), 12 percent (240x), 8 percent (2501/2502) and 4 percent
        // (2503/2504).
        int rand = UnityEngine.Random.Range(0, 25);
        if (rand < 10)
        {
            // Within a family the second roll is 0 to 99, so the thresholds are percentages: here
            // 2001 gets 35, 2002 25, 2003 20, 2004 10 and 2005 10.
            int rand2 = UnityEngine.Random.Range(0, 100);
            if (rand2 < 35) nWeaponID = 2001;
            else if (rand2 < 60) nWeaponID = 2002;
            else if (rand2 < 80) nWeaponID = 2003;
            else if (rand2 < 90) nWeaponID = 2004;
            else nWeaponID = 2005;
        }
        else if (rand < 15)
        {
            int rand2 = UnityEngine.Random.Range(0, 100);
            if (rand2 < 50) nWeaponID = 2101;
            else if (rand2 < 80) nWeaponID = 2102;
            else nWeaponID = 2103;
        }
        else if (rand < 17)
        {
            int rand2 = UnityEngine.Random.Range(0, 100);
            if (rand2 < 40) nWeaponID = 2201;
            else if (rand2 < 75) nWeaponID = 2202;
            else nWeaponID = 2203;
        }
        else if (rand < 19)
        {
            int rand2 = UnityEngine.Random.Range(0, 100);
            if (rand2 < 40) nWeaponID = 2301;
            else if (rand2 < 75) nWeaponID = 2302;
            else nWeaponID = 2303;
        }
        else if (rand < 22)
        {
            int rand2 = UnityEngine.Random.Range(0, 100);
            if (rand2 < 40) nWeaponID = 2401;
            else if (rand2 < 75) nWeaponID = 2402;
            else nWeaponID = 2403;
        }
        else if (rand < 24)
        {
            int rand2 = UnityEngine.Random.Range(0, 100);
            // 2501 and 2502 split 70:30 within their 8 percent, as 2503 and 2504 do within the
            // last 4 percent.
            if (rand2 < 70) nWeaponID = 2501;
            else nWeaponID = 2502;
        }
        else
        {
            int rand2 = UnityEngine.Random.Range(0, 100);
            if (rand2 < 70) nWeaponID = 2503;
            else nWeaponID = 2504;
        }

        // When AddInvenWeapon returns false the weapon is not added, and the player gets enchant
        // items instead; the branch is chosen only by that return value.
        if (!DataManager.Instance.GetAccount().AddInvenWeapon(nWeaponID, 0))
        {
            int nEnchantItemID = 0;
            // The enchant item follows the weapon type, from 1101 for pistols to 1107 for sniper
            // rifles; a type not listed here leaves nEnchantItemID at 0.
            if (DataManager.Instance.GetWeaponData().GetType(nWeaponID) == WEAPON_TYPE.e_PISTOL) nEnchantItemID = 1101;
            else if (DataManager.Instance.GetWeaponData().GetType(nWeaponID) == WEAPON_TYPE.e_SHOTGUN) nEnchantItemID = 1102;
            else if (DataManager.Instance.GetWeaponData().GetType(nWeaponID) == WEAPON_TYPE.e_AK47) nEnchantItemID = 1103;
            else if (DataManager.Instance.GetWeaponData().GetType(nWeaponID) == WEAPON_TYPE.e_M4) nEnchantItemID = 1104;
            else if (DataManager.Instance.GetWeaponData().GetType(nWeaponID) == WEAPON_TYPE.e_UZI) nEnchantItemID = 1105;
            else if (DataManager.Instance.GetWeaponData().GetType(nWeaponID) == WEAPON_TYPE.e_RIPLE) nEnchantItemID = 1106;
            else if (DataManager.Instance.GetWeaponData().GetType(nWeaponID) == WEAPON_TYPE.e_SNIPER) nEnchantItemID = 1107;
            // The count is the item-table level of the weapon ID times two, so a level 3 weapon
            // gives 6 enchant items and level 0 gives none.
            int nEnchantItemCount = DataManager.Instance.GetItemData().GetLevel(nWeaponID) * 2;
            for (int i = 0; i < nEnchantItemCount; ++i)
            {

                DataManager.Instance.GetAccount().AddInvenItem(nEnchantItemID);
            }
        }

        // With the default true the weapon is drawn on the shared panel; the random box passes
        // false because it draws the returned ID itself.
        if (bViewAquireImg)
        {
            m_sprBuyItemPic.spriteName = DataManager.Instance.GetItemData().GetPicture(nWeaponID);
            m_sprBuyItemPic.width = DataManager.Instance.GetItemData().GetWidth(nWeaponID);
            m_sprBuyItemPic.height = DataManager.Instance.GetItemData().GetHeight(nWeaponID);
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_lbBuyItemName.text = DataManager.Instance.GetItemData().GetNameKr(nWeaponID);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_lbBuyItemName.text = DataManager.Instance.GetItemData().GetName(nWeaponID);
            }
            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            {
                m_lbBuyItemComment.text = DataManager.Instance.GetItemData().GetComment_kr(nWeaponID);
            }
            else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            {
                m_lbBuyItemComment.text = DataManager.Instance.GetItemData().GetComment(nWeaponID);
            }
        }

        // The ID is returned whether the weapon was stored or turned into enchant items.
        return nWeaponID;
    }

    /// <summary>
    /// Charges a price and returns true only when the whole amount was paid; on true the account
    /// has been debited, reported and saved, on false a message is shown and nothing changes.
    /// </summary>
    bool CalcBuyItem(int nRemoveMoney, bool bUseCash = false)
    {
        if(bUseCash)
        {
            // With bUseCash the check is against paid and free cash together, so a 100 price
            // passes with 30 free and 70 paid.
            if (DataManager.Instance.GetAccount().GetCash() + DataManager.Instance.GetAccount().GetFreeCash() >= nRemoveMoney)
            {
                // Free cash is spent first: when it covers the whole price only the free balance
                // drops and one report with type 2 is sent.
                if(DataManager.Instance.GetAccount().GetFreeCash() >= nRemoveMoney)
                {
                    DataManager.Instance.GetAccount().RemoveFreeCash(nRemoveMoney);
                    PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=2&money=" + (-nRemoveMoney).ToString(), true);
                }
                else if(DataManager.Instance.GetAccount().GetFreeCash() < nRemoveMoney)
                {
                    // Otherwise all free cash goes and the rest comes from paid cash; with 30 free
                    // and a 100 price, 30 free and 70 paid are removed and reported as -30 with
                    // type 2 and -70 with type 1.
                    int nFreeCash = DataManager.Instance.GetAccount().GetFreeCash();
                    int nShopCash = nRemoveMoney - nFreeCash;
                    DataManager.Instance.GetAccount().RemoveFreeCash(nFreeCash);
                    DataManager.Instance.GetAccount().RemoveCash(nShopCash);
                    PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=2&money=" + (-nFreeCash).ToString(), true);
                    PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=1&money=" + (-nShopCash).ToString(), true);
                }
                // The save runs after both debits so the file never holds a half-paid state from
                // this call.
                m_bRefreshAccountInfo = true;
                DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
                DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
                return true;
            }
            else
            {
                // Too little cash in total shows text 1010 in a box of type e_None and returns
                // false, so the caller skips the prize.
                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1010);
                }
                else if(DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean){
                    m_strMessage = DataManager.Instance.GetTextData().GetComment(1010);
                }
                SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
                return false;
            }
        }
        else
        {
            // Without bUseCash only gold is checked and debited, reported with type 0 and a
            // negative amount.
            if (DataManager.Instance.GetAccount().GetGold() >= nRemoveMoney)
            {
                DataManager.Instance.GetAccount().RemoveGold(nRemoveMoney);
                m_bRefreshAccountInfo = true;
                PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0&money=" + (-nRemoveMoney).ToString(), true);
                DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
                DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
                return true;
            }
            else
            {

                // Too little gold shows text 1009 and returns false without touching the account.
                if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1009);
                }
                else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
                {
                    m_strMessage = DataManager.Instance.GetTextData().GetComment(1009);
                }
                SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
                return false;
            }
        } 
    }

    /// <summary>
    /// Closes the result panel and brings back the box tab, the reverse of the swap done in
    /// OpenRandomBoxItem.
    /// </summary>
    public void OnPressBuyItemClose()
    {
        m_objBuyRandomItem.SetActive(false);
        m_objStoreTabRandomBox.SetActive(true);
    }

    /// <summary>
    /// The gold box costs 1000 gold and the cash box 100 cash, and the roll only happens when
    /// CalcBuyItem returns true; the ad box skips payment and hands over to the rewarded-video
    /// flow.
    /// </summary>
    public void OnPressBuyRandomBox(GameObject Button)
    {
        if (Button.name == "ib_BuyRandomBox_Gold")
        {
            if (CalcBuyItem(1000, false)) OpenRandomBoxItem(0);
        }
        else if (Button.name == "ib_BuyRandomBox_Cash")
        {
            if (CalcBuyItem(100, true)) OpenRandomBoxItem(1);
        }
        else if (Button.name == "ib_BuyRandomBox_AD")
        {
            OnClickAddMobShowRewardVideo(ADS_REWARD.e_RANDOMBOX);
        }
    }

    /// <summary>
    /// Shows the stamina label while pressed, with m_strStaminaRecoverTime as the text unless
    /// stamina is at or above its maximum, in which case a fixed full message replaces it.
    /// </summary>
    public void OnPressedRecoverTimeView()
    {
        m_lbStaminaRecover.enabled = true;
        m_lbStaminaRecover.text = m_strStaminaRecoverTime;
        if(DataManager.Instance.GetAccount().GetStamina() >= DataManager.Instance.GetAccount().GetMaxStamina())
        {
            m_lbStaminaRecover.text = "Stamina is full";
        }
    }

    /// <summary>
    /// Hides the label again, pairing with OnPressedRecoverTimeView as a press-and-hold view.
    /// </summary>
    public void OnReleaseRecoverTimeView()
    {
        m_lbStaminaRecover.enabled = false;
    }
    #endregion

    #region Attendance
    /// <summary>
    /// Sets the flag and the panel's visibility together so they cannot disagree, and reloads the
    /// four panel labels from the text table on every call, opening or closing.
    /// </summary>
    void EnableAttendance(bool bEnable)
    {
        m_bEnableAttendance = bEnable;
        m_objAttendance.SetActive(m_bEnableAttendance);
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbAttendance.text = DataManager.Instance.GetTextData().GetComment_kr(1314);
            m_lbAttendanceCheck.text = DataManager.Instance.GetTextData().GetComment_kr(1315);
            m_lbAttendanceReward2X.text = DataManager.Instance.GetTextData().GetComment_kr(1316);
            m_lbAttendanceClose.text = DataManager.Instance.GetTextData().GetComment_kr(1305);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbAttendance.text = DataManager.Instance.GetTextData().GetComment(1314);
            m_lbAttendanceCheck.text = DataManager.Instance.GetTextData().GetComment(1315);
            m_lbAttendanceReward2X.text = DataManager.Instance.GetTextData().GetComment(1316);
            m_lbAttendanceClose.text = DataManager.Instance.GetTextData().GetComment(1305);
        }
    }

    /// <summary>
    /// Flips the panel between open and closed using the stored flag.
    /// </summary>
    public void OnPressAttendance()
    {
        EnableAttendance(!m_bEnableAttendance);
    }

    /// <summary>
    /// Marks the next of the 28 days as attended, grants that day's reward and saves; the current
    /// count is both the index of the slot marked and, after the increment, the day number
    /// rewarded.
    /// </summary>
    public void OnPressAttendanceCheck()
    {
        // A count of 28 or more means every slot is used, so the call returns before indexing
        // m_btnAttendance.
        if (DataManager.Instance.GetAccount().m_nAttendanceCount >= 28) return;
        // With a count of 0 the first slot, index 0, is ticked and disabled, so slots fill in
        // order and each is used once.
        m_btnAttendance[DataManager.Instance.GetAccount().m_nAttendanceCount].GetComponent<AttendanceButton>().SetAttendanceCheck(true);
        m_btnAttendance[DataManager.Instance.GetAccount().m_nAttendanceCount].isEnabled = false;
        // The check button is turned off and the reward button turned on, with its new marker
        // shown, until something sets them back.
        m_btnAttendanceCheck.isEnabled = false;
        m_btnAttendanceReward.isEnabled = true;
        m_sprAttendRewardNew.enabled = true;
        // The increment must come before AttendanceReward, which reads the new count: the first
        // check rewards day 1, not day 0.
        DataManager.Instance.GetAccount().m_nAttendanceCount++;
        // m_bAttendanceReward2X and the check time are written to the account before the save, so
        // both are stored with the new count.
        DataManager.Instance.GetAccount().m_bAttendanceReward2X = true;
        DataManager.Instance.GetAccount().m_tAttendanceDate = System.DateTime.Now;
        m_sprAttendCheckNew.enabled = false;
        // The reward is granted before the save, so its gold, items or cash are written in the
        // same file write as the new count.
        AttendanceReward();
        DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
        DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
        // The server is told about the check after the local save has been written.
        PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateAttendance.php?id=" + DataManager.Instance.GetIdentifier(), true);
    }

    /// <summary>
    /// Opens the shared result panel and grants the reward for the day number in
    /// m_nAttendanceCount, from 1 to 28, then asks for the account display to refresh.
    /// </summary>
    void AttendanceReward()
    {
        m_objBuyRandomItem.SetActive(true);
        // 255 by 255 is the picture size for gold, cash and item rewards; the random-box and
        // weapon days overwrite it with the prize's own size.
        m_sprBuyItemPic.width = 255;
        m_sprBuyItemPic.height = 255;
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbBuyItemClose.text = DataManager.Instance.GetTextData().GetComment_kr(1305);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbBuyItemClose.text = DataManager.Instance.GetTextData().GetComment(1305);
        }

        // The schedule mixes gold, items, random boxes on days 4, 11, 18 and 25, free cash on days
        // 7, 14 and 21, and a random weapon on day 28; a count outside 1 to 28 grants nothing.
        int nAttendCount = DataManager.Instance.GetAccount().m_nAttendanceCount;
        if (nAttendCount == 1) { AttendRewardGold(500); }
        else if (nAttendCount == 2) { AttendRewardItem(1301); }
        else if (nAttendCount == 3) { AttendRewardGold(1000); }
        else if (nAttendCount == 4) { OpenRandomBoxItem(1); }
        else if (nAttendCount == 5) { AttendRewardItem(1101); }
        else if (nAttendCount == 6) { AttendRewardGold(1500); }
        else if (nAttendCount == 7) { AttendRewardCash(100); }
        else if (nAttendCount == 8) { AttendRewardGold(2000); }
        else if (nAttendCount == 9) { AttendRewardItem(1302); }
        else if (nAttendCount == 10) { AttendRewardItem(1102); }
        else if (nAttendCount == 11) { OpenRandomBoxItem(1); }
        else if (nAttendCount == 12) { AttendRewardItem(1103); }
        else if (nAttendCount == 13) { AttendRewardGold(2500); }
        else if (nAttendCount == 14) { AttendRewardCash(500); }
        else if (nAttendCount == 15) { AttendRewardGold(3000); }
        else if (nAttendCount == 16) { AttendRewardItem(1303); }
        else if (nAttendCount == 17) { AttendRewardItem(1104); }
        else if (nAttendCount == 18) { OpenRandomBoxItem(1); }
        else if (nAttendCount == 19) { AttendRewardItem(1105); }
        else if (nAttendCount == 20) { AttendRewardGold(3500); }
        else if (nAttendCount == 21) { AttendRewardCash(1000); }
        else if (nAttendCount == 22) { AttendRewardGold(4000); }
        else if (nAttendCount == 23) { AttendRewardItem(1304); }
        else if (nAttendCount == 24) { AttendRewardItem(1106); }
        else if (nAttendCount == 25) { OpenRandomBoxItem(1); }
        else if (nAttendCount == 26) { AttendRewardItem(1107); }
        else if (nAttendCount == 27) { AttendRewardGold(5000); }
        else if (nAttendCount == 28) { OpenRandomBoxWeapon(); }
        // Set after every branch, so the lobby redraws balances whichever reward was given.
        m_bRefreshAccountInfo = true;
    }

    /// <summary>
    /// Adds gold, reports it with type 0 as a positive amount and shows the gold icon with the
    /// amount as the name.
    /// </summary>
    void AttendRewardGold(int nGold)
    {
        DataManager.Instance.GetAccount().AddGold(nGold);
        PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0&money=" + nGold.ToString(), true);
        m_sprBuyItemPic.spriteName = "ui_gold";
        m_lbBuyItemName.text = nGold.ToString() + " Golds";
        // The comment label is cleared so text left by an earlier item or box result does not show
        // under the gold.
        m_lbBuyItemComment.text = string.Empty;
    }

    /// <summary>
    /// Credits free cash, the balance CalcBuyItem spends before paid cash, and shows the cash icon
    /// with the amount.
    /// </summary>
    void AttendRewardCash(int nCash)
    {
        DataManager.Instance.GetAccount().AddFreeCash(nCash);
        m_sprBuyItemPic.spriteName = "ui_cash";
        m_lbBuyItemName.text = nCash.ToString() + " Cash-Point";
        m_lbBuyItemComment.text = string.Empty;
    }

    /// <summary>
    /// Adds one item and shows its picture, name and comment in the account's language; the panel
    /// keeps the 255 size set in AttendanceReward.
    /// </summary>
    void AttendRewardItem(int nItemID)
    {
        DataManager.Instance.GetAccount().AddInvenItem(nItemID);
        m_sprBuyItemPic.spriteName = DataManager.Instance.GetItemData().GetPicture(nItemID);
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbBuyItemName.text = DataManager.Instance.GetItemData().GetNameKr(nItemID);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbBuyItemName.text = DataManager.Instance.GetItemData().GetName(nItemID);
        }
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
        {
            m_lbBuyItemComment.text = DataManager.Instance.GetItemData().GetComment_kr(nItemID);
        }
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
        {
            m_lbBuyItemComment.text = DataManager.Instance.GetItemData().GetComment(nItemID);
        }
    }
    #endregion
}
