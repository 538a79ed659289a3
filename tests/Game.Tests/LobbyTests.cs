/*
 * Saves an edited new account to the save file, boots the Lobby scene on it and drives its panels
 * through Commands lines. Each test checks three places: the screen dump in m_listOutput, the live
 * account, and the save read back with Saved(). Enter is the common entry point. It sets a fresh
 * account on DataManager, hands it to the test to edit, saves it, and only then starts the scene.
 * The constructor clears DataManager's night flag, which the night run below sets to true.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby's account panel and cheat check, world map, overview, inventory and enchant, through
/// the Player's Lobby scene and its commands, from a saved account.
/// </summary>
public class LobbyTests : GameTest
{
	public LobbyTests()
	{
		DataManager.Instance.m_bNight = false;
	}

	static Account Live { get { return DataManager.Instance.GetAccount(); } }

	/// <summary>Saves a new account after edit (the weapons 1901 and 1951 sit in inventory 0 and 1 and equip slots 0 and 1), then enters the lobby.</summary>
	static LobbyScene Enter(Action<Account> edit)
	{
		Account account = new Account();
		DataManager.Instance.SetAccount(account);
		// The account is already set on DataManager when the test edits it, so the edits land on
		// the live account too.
		edit(account);
		// The edited account is written to the save file before the scene starts. The 0.1 s wait
		// gives the lobby its first frames.
		Save(account);
		Boot.Start("Lobby");
		Commands.Execute("wait 0.1");
		return GameObject.Find("UI Root").GetComponent<LobbyScene>();
	}

	[Fact]
	public void LobbyShowsTheSavedAccountAndStaminaComesBackOneAnHour()
	{
		// 190 minutes ago, 5 of the 10 points were spent, so 5 are left before recovery.
		DateTime tUsed = DateTime.Now.AddMinutes(-190);
		Enter(a => { a.AddGold(1234); a.AddFreeCash(50); a.RemoveStamina(5); a.m_tStaminaUsedTime = tUsed; });

		Run("screen");
		// The gold label groups thousands with a comma.
		Assert.Contains("  m_lbGold: 1,234", m_listOutput);
		Assert.Contains("  m_lbCash: 50", m_listOutput);
		Assert.Contains("  m_lbLevel: Lv.1", m_listOutput);
		Assert.Contains("  m_sprPicture: sprite ui_face_02", m_listOutput);
		// Three whole hours: three points, the clock keeps the 10 minutes left over, and it is saved.
		Assert.Contains("  m_lbStamina: 8/10", m_listOutput);
		Assert.Equal(tUsed.AddHours(3), Live.m_tStaminaUsedTime);
		Assert.Equal(8, Saved().GetStamina());
	}

	[Fact]
	public void CheatCheckSendsAnAccountOverItsCapsToTheWarningScene()
	{
		// Below 998 the caps are 1,000,000 gold (what the account can hold), so 150,000 passes.
		Enter(a => a.AddGold(150000));
		// 2.5 s passes the point where the check runs, and 150000 gold is under the 1,000,000 cap.
		Run("wait 2.5");
		Assert.Equal("Lobby", Host.SceneName);

		// A count of 998 or more (the lobby takes one off on entry) caps gold at 100,000; the check
		// runs after 2 s and goes through the ad to the warning scene.
		Enter(a => { a.m_nCount = 999; a.AddGold(150000); });
		// At 1.5 s the check has not run yet. One more second takes the scene to warning.
		Run("wait 1.5");
		Assert.Equal("Lobby", Host.SceneName);
		Run("wait 1");
		Assert.Equal("warning", Host.SceneName);
	}

	[Fact]
	public void StartSpendsStaminaAndDurabilityAndLoadsTheChosenDay()
	{
		string strDevice = SystemInfo.deviceUniqueIdentifier;
		// This device's server record may already exist from earlier tests, so only the rise in
		// the ad count is checked.
		int nInterAds = GameServer.Accounts.ContainsKey(strDevice) ? GameServer.Accounts[strDevice].m_nInterAds : 0;
		// Days 1 to 3 cleared: days 1 to 4 are open, day 5 is locked.
		Enter(a => a.m_nDay = 3);

		// Day 5 stays disabled, and Commands log the refused press instead of calling the handler.
		Run("press OnPressStage01Button", "press OnPressDayButton ib_Day05");
		Assert.Contains("button ib_Day05 is disabled", m_listOutput);
		Run("press OnPressDayButton ib_Day02", "press OnPressStartButton", "wait 3");

		Assert.Equal("Day02", Host.SceneName);
		// Each start costs one stamina point (10 to 9). Each equipped weapon loses 2 durability:
		// the pistol 30 to 28 and the rifle 40 to 38. The loss shows in the equip slot, the
		// inventory entry and the save alike.
		Assert.Equal(9, Live.GetStamina());
		Assert.Equal(28, Live.GetPlayer().m_EquipWeapon[0].nDurability);
		Assert.Equal(38, Live.m_InventoryWeapons[1].nDurability);
		Assert.Equal(38, Saved().GetPlayer().m_EquipWeapon[1].nDurability);
		// Without the double drop the start shows an interstitial ad.
		Assert.Equal(nInterAds + 1, GameServer.Accounts[strDevice].m_nInterAds);
	}

	[Fact]
	public void StartIsRefusedWithoutStaminaWeaponsOrDurabilityAndChangesNothing()
	{
		LobbyScene lobby = Enter(a => { });
		Run("press OnPressStage01Button");

		// With no stamina, the start is refused with text 1001.
		Live.RemoveStamina(10);
		Run("press OnPressStartButton");
		Assert.Equal(Text(1001), lobby.m_lbMessage.text);
		// Stamina is put back so the next refusal comes from durability alone.
		Live.AddStamina(10);

		// Only the equip slot's copy is edited. The inventory entry keeps 40, as the last assert
		// shows, so the two are separate records.
		Live.GetPlayer().m_EquipWeapon[1].nDurability = 1;
		Run("press OnPressStartButton");
		Assert.Equal(Text(1002), lobby.m_lbMessage.text);

		// With both weapons cleared, the message is text 1003, even though slot 1 still holds a
		// durability of 1.
		Live.GetPlayer().m_EquipWeapon[0].nID = 0;
		Live.GetPlayer().m_EquipWeapon[1].nID = 0;
		Run("press OnPressStartButton", "wait 1");
		Assert.Equal(Text(1003), lobby.m_lbMessage.text);

		// None of the three refusals loaded a scene or spent stamina or durability.
		Assert.Equal("Lobby", Host.SceneName);
		Assert.Equal(10, Live.GetStamina());
		Assert.Equal(1, Live.GetPlayer().m_EquipWeapon[1].nDurability);
		Assert.Equal(40, Live.m_InventoryWeapons[1].nDurability);
	}

	[Fact]
	public void WhatNoOpenButtonSendsIsRefused()
	{
		// A new account: no stage preview or endless panel is open, stage 2 is locked, the attendance board is closed.
		Enter(a => { });
		// Commands send a press only through an open, enabled button that carries the handler, and
		// log the refusal otherwise. The two log lines checked below come from this.
		Run("press OnPressStartButton", "press OnPressInfinityStart", "press OnPressStage02Button", "press OnPressAttendanceCheck",
			"press AttendanceReward", "wait 0.5");
		Assert.Equal("Lobby", Host.SceneName);
		Assert.Contains("button m_ibStage[1] is disabled", m_listOutput);
		Assert.Contains("no open button sends OnPressStartButton in scene Lobby", m_listOutput);
		Assert.Equal(10, Live.GetStamina());
		Assert.Equal(0, Live.GetGold());
		Assert.Equal(0, Live.m_nAttendanceCount);
	}

	[Fact]
	public void NightDoubleDropAndEndlessStartTheirRuns()
	{
		string strDevice = SystemInfo.deviceUniqueIdentifier;
		Enter(a => a.m_nDay = 1);
		// OnPressGameMode switches the day list to nights. With day 1 cleared, the first button
		// reads Night 1.
		Run("press OnPressStage01Button", "press OnPressGameMode", "screen");
		Assert.Contains("  ib_Day01/m_lbDay[0]: Night 1", m_listOutput);

		// The double drop goes through the reward ad, which reports itself and sets the rate.
		Run("set m_tgItemDrop on", "press OnPressStartButton", "wait 3");
		Assert.Equal("Day01", Host.SceneName);
		Assert.True(DataManager.Instance.m_bNight);
		Assert.Equal(2, DataManager.Instance.m_nItemDropRate);
		// The last ad the server logged for this device is the double-drop reward.
		Assert.Equal((int)ADS_REWARD.e_DROPRATE_2X, GameServer.Accounts[strDevice].m_listAds[GameServer.Accounts[strDevice].m_listAds.Count - 1]);

		// A second Enter starts over from a fresh account with full stamina, so the endless start
		// is checked going from 10 to 9.
		Enter(a => { });
		Run("press OnPressModeSelect ib_InfiniteMode", "press OnPressInfinityStart", "wait 3");
		Assert.Equal("Infinity", Host.SceneName);
		// An endless run starts DataManager at day 1.
		Assert.Equal(1, DataManager.Instance.m_nDay);
		Assert.Equal(9, Live.GetStamina());
	}

	[Fact]
	public void OverviewRepairsForGoldAtTheLevelPriceOrThroughAnAd()
	{
		LobbyScene lobby = Enter(a =>
		{
			a.AddGold(150);
			// Level and durability are set on both the inventory entry and the equip slot, because
			// each holds its own copy.
			a.m_InventoryWeapons[0].nLevel = a.GetPlayer().m_EquipWeapon[0].nLevel = 2;
			a.m_InventoryWeapons[0].nDurability = a.GetPlayer().m_EquipWeapon[0].nDurability = 20;
			a.m_InventoryWeapons[1].nDurability = a.GetPlayer().m_EquipWeapon[1].nDurability = 20;
		});
		Run("press OnPressOverviewButton", "screen");
		Assert.Contains("  ib_Pistol_Info_bg/m_lbPistolDur: 20/30", m_listOutput);

		// Price 500 at level 2 is 600; a third of the durability is missing: 200.
		Run("press OnEquipItemInfo ib_Pistol_Info_bg");
		Assert.Equal("200", lobby.m_lbRepairCost.text);
		Run("press OnEquipItemRepair");
		// 150 gold is short of the 200 price, so the repair is refused with text 1006 and
		// durability stays 20.
		Assert.Equal(Text(1006), lobby.m_lbMessage.text);
		Assert.Equal(20, Live.GetPlayer().m_EquipWeapon[0].nDurability);

		Live.AddGold(100);
		Run("press OnEquipItemRepair", "wait 0.1");
		// 250 minus 200 leaves 50. The pistol is back to its full 30 in the live slot and in the
		// save's inventory entry.
		Assert.Equal(50, Live.GetGold());
		Assert.Equal(30, Live.GetPlayer().m_EquipWeapon[0].nDurability);
		Assert.Equal(30, Saved().m_InventoryWeapons[0].nDurability);

		// The ad gives 10 back.
		Run("press OnEquipItemInfoClose", "press OnEquipItemInfo ib_PrimaryWeapon_Info_bg", "press OnEquipItemRepairAD", "wait 0.1");
		// The ad gives the rifle 10 back: 20 to 30 of 40, shown on the overview and in the
		// inventory.
		Assert.Equal("30/40", lobby.m_lbPrimaryWeaponDur.text);
		Assert.Equal(30, Live.m_InventoryWeapons[1].nDurability);
	}

	[Fact]
	public void InventoryEquipsWeaponsAndItemsButNotMaterials()
	{
		// Five of item 1101 and three of item 1302 sit in the inventory, and no item is equipped
		// yet.
		LobbyScene lobby = Enter(a => { for (int i = 0; i < 5; i++) a.AddInvenItem(1101); for (int i = 0; i < 3; i++) a.AddInvenItem(1302); });
		Run("press OnPressInventoryButton", "press OnPressInventoryInfo ib_Pistol_Info_bg", "wait 0.1", "screen");
		Assert.Contains("  ib_Agent Pistol/Label: Unequip", m_listOutput);

		Run("click ib_Agent Pistol/Unequip", "wait 0.1");
		Assert.Equal(0, Live.GetPlayer().m_EquipWeapon[0].nID);
		Assert.Equal("Not Equiped", lobby.m_lbInvenPistolLv.text);
		Run("press OnPressInvenListClose", "press OnPressInventoryInfo ib_Pistol_Info_bg", "wait 0.1", "click ib_Agent Pistol/Equip", "wait 0.1");
		Assert.Equal(1901, Live.GetPlayer().m_EquipWeapon[0].nID);
		Assert.Equal("Lv.1", lobby.m_lbInvenPistolLv.text);

		// The Gun Handle row cannot be equipped, and the answer is text 1007.
		Run("press OnPressInventoryInfo ib_ItemSlot_02", "wait 0.1", "click ib_Gun Handle/Equip");
		Assert.Equal(Text(1007), lobby.m_lbMessage.text);
		Run("click ib_Pills/Equip", "wait 0.1", "screen");
		// Equipping from ib_ItemSlot_02 fills equip index 1 with the whole stack of 3. Index 0
		// stays empty.
		Assert.Equal(1302, Live.GetPlayer().m_EquipedItems[1].nID);
		Assert.Equal(3, Saved().GetPlayer().m_EquipedItems[1].nStack);
		Assert.Contains("  ib_ItemSlot_02/m_lbItemSlotName[1]: Pills", m_listOutput);
		Assert.Equal(0, Live.GetPlayer().m_EquipedItems[0].nID);

		// Clicking an item row shows its description in the item info label.
		Run("press OnPressInventoryInfo ib_ItemSlot_01", "wait 0.1", "click ib_Pills");
		Assert.Equal("Restores 20% of HP.", lobby.m_lbInvenItemState.text);
	}

	[Fact]
	public void AnItemIsUnequippedFromItsInfoPopup()
	{
		Enter(a => a.AddInvenItem(1302));
		Run("press OnPressInventoryButton", "press OnPressInventoryInfo ib_ItemSlot_02", "click ib_Pills/Equip");
		Assert.Equal(1302, Live.GetPlayer().m_EquipedItems[1].nID);

		// The equip button in the item's info popup takes off the pills that are already worn.
		Run("press OnPressInventoryInfo ib_ItemSlot_02", "click ib_Pills", "press OnPressInvenEquipItem ib_ItemEquip_Button");
		Assert.DoesNotContain(m_listOutput, s => s.Contains("Exception"));
		Assert.Equal(0, Live.GetPlayer().m_EquipedItems[1].nID);
		// The cleared slot reaches the save, and the slot's label falls back to Not equipped.
		Assert.Equal(0, Saved().GetPlayer().m_EquipedItems[1].nID);
		Run("press OnPressItemInfoClose", "press OnPressInvenListClose", "screen");
		Assert.Contains("  ib_ItemSlot_02/m_lbItemSlotName[1]: Not equipped", m_listOutput);
	}

	[Fact]
	public void AStartRefusedForNoOpenNightWearsNoWeapon()
	{
		LobbyScene lobby = Enter(a => { });
		// With no day cleared, no night is open, so the start is refused with text 1034.
		Run("press OnPressStage01Button", "press OnPressGameMode", "press OnPressStartButton");
		Assert.Equal(Text(1034), lobby.m_lbMessage.text);
		// A start refused for a night wears neither weapon: the pistol stays at 30 and the rifle
		// at 40.
		Assert.Equal(30, Live.GetPlayer().m_EquipWeapon[0].nDurability);
		Assert.Equal(40, Live.m_InventoryWeapons[1].nDurability);
	}

	[Fact]
	public void LookingAtTheRifleFromTheBackupListLeavesItInThePrimarySlot()
	{
		LobbyScene lobby = Enter(a => { });
		// Clicking the rifle row opens its enchant view. After closing it, Unequip on that row
		// clears equip slot 1, the primary, so viewing it from the backup list did not move it.
		Run("press OnPressInventoryButton", "press OnPressInventoryInfo ib_BackupWeapon_Info_bg", "click ib_Agent Rifle",
			"press OnPressEnchantClose", "click ib_Agent Rifle/Unequip");
		Assert.Equal(0, Live.GetPlayer().m_EquipWeapon[1].nID);
		Assert.Equal("Not Equiped", lobby.m_lbInvenPrimaryLv.text);
	}

	[Fact]
	public void EnchantingTheRifleFromTheBackupListRaisesTheEquippedPrimary()
	{
		// The 200 free cash and two of item 1103 pay for the rifle's cash enchant from level 1.
		Enter(a => { a.AddFreeCash(200); for (int i = 0; i < 2; i++) a.AddInvenItem(1103); });
		Run("press OnPressInventoryButton", "press OnPressInventoryInfo ib_BackupWeapon_Info_bg", "click ib_Agent Rifle",
			"press OnPressEnchantItem ib_CashEnchant_Button");
		// The enchant raises the rifle in the inventory and its copy in the equip slot, and both
		// reach the save.
		Assert.Equal(2, Live.m_InventoryWeapons[1].nLevel);
		Assert.Equal(2, Saved().GetPlayer().m_EquipWeapon[1].nLevel);
	}

	[Fact]
	public void TheCashEnchantTakesTheCashItShowsAndTheGoldRateIsTheRolls()
	{
		// The pistol (price 500) at Lv.3: 50 x 1.2^3 = 86.4, shown and charged as 86; the gold roll succeeds 90 times in 100.
		LobbyScene lobby = Enter(a =>
		{
			a.AddFreeCash(86);
			for (int i = 0; i < 3; i++) a.AddInvenItem(1101);
			a.m_InventoryWeapons[0].nLevel = a.GetPlayer().m_EquipWeapon[0].nLevel = 3;
		});
		Run("press OnPressInventoryButton", "press OnPressInventoryInfo ib_Pistol_Info_bg", "click ib_Agent Pistol");
		// At level 3 the materials are 2 x 1.728 = 3.46, cut to 3, which are the three 1101 given
		// above.
		Assert.Equal("86", lobby.m_lbEnchatCostCash.text);
		Assert.Equal("90% Success", lobby.m_lbEnchantGoldRate.text);
		// The cash enchant takes the 86 shown, all of the free cash, and raises the pistol to
		// level 4 with text 1030.
		Run("press OnPressEnchantItem ib_CashEnchant_Button");
		Assert.Equal(Text(1030), lobby.m_lbMessage.text);
		Assert.Equal(4, Live.m_InventoryWeapons[0].nLevel);
		Assert.Equal(0, Live.GetFreeCash());
	}

	[Fact]
	public void EnchantCostsGrowByLevelFailsOrSucceedsAndStopsAtTheMaximum()
	{
		LobbyScene lobby = Enter(a =>
		{
			a.AddGold(10000);
			a.AddFreeCash(1000);
			for (int i = 0; i < 30; i++) a.AddInvenItem(1101);
			a.m_InventoryWeapons[0].nLevel = a.GetPlayer().m_EquipWeapon[0].nLevel = 9;
		});
		Run("press OnPressInventoryButton", "press OnPressInventoryInfo ib_Pistol_Info_bg", "wait 0.1", "click ib_Agent Pistol");
		// Price 500 grown 1.2x for each of 9 levels; cash a tenth of it; 2 materials grown alike.
		Assert.Equal("2579", lobby.m_lbEnchatCostGold.text);
		// 500 x 1.2^9 = 2579.9, cut to 2579. A tenth of that, 257.99, shows as 257. 2 x 5.16 =
		// 10.3 gives 10 materials.
		Assert.Equal("257", lobby.m_lbEnchatCostCash.text);
		Assert.Equal("Materials x10", lobby.m_lbEnchatCostMat.text);
		Assert.Equal("30% Success", lobby.m_lbEnchantGoldRate.text);

		// A roll of 72 fails at 30%: the price and the materials are gone, the level stays.
		UnityEngine.Random.InitState(0);
		// With the seed fixed, the gold roll comes out the same on every run.
		Run("press OnPressEnchantItem ib_GoldEnchant_Button");
		Assert.Equal(Text(1014), lobby.m_lbMessage.text);
		Assert.Equal(9, Live.m_InventoryWeapons[0].nLevel);
		// The 2579 gold and 10 of the 30 materials are taken even though the level stays at 9.
		Assert.Equal(10000 - 2579, Live.GetGold());
		Assert.Equal(20, Live.m_InventoryItems[0].nStack);

		// Cash always succeeds.
		Run("press OnPressEnchantItem ib_CashEnchant_Button", "wait 0.1");
		Assert.Equal(Text(1030), lobby.m_lbMessage.text);
		// Level 10 is the maximum, so the gold cost label turns to Max Level. Both the inventory
		// entry and the equip slot are raised.
		Assert.Equal(10, Live.m_InventoryWeapons[0].nLevel);
		Assert.Equal(10, Live.GetPlayer().m_EquipWeapon[0].nLevel);
		// The 257 cash shown is what the cash enchant takes.
		Assert.Equal(1000 - 257, Live.GetFreeCash());
		Assert.Equal("Max Level", lobby.m_lbEnchatCostGold.text);

		// A further press at level 10 is refused with text 1008. The 10 materials left stay, which
		// shows the cash enchant at level 9 took 10 as well.
		Run("press OnPressEnchantItem ib_CashEnchant_Button");
		Assert.Equal(Text(1008), lobby.m_lbMessage.text);
		Assert.Equal(10, Live.m_InventoryItems[0].nStack);
		Assert.Equal(10, Saved().m_InventoryWeapons[0].nLevel);
	}
}
