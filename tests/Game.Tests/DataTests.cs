using System;
using UnityEngine;
using Xunit;

/// <summary>The data layer: the save round trip, the account rules the lobby and game rest on, and the tables.</summary>
public class DataTests : GameTest
{
	// Security.MAX_GOLD / MAX_CASH / MAX_FREECASH and Character.MAX_LEVEL (internal to the game assembly)
	const int MAX_GOLD = 1000000;
	const int MAX_CASH = 80000;
	const int MAX_FREECASH = 80000;
	const int MAX_LEVEL = 30;

	[Fact]
	public void SaveRoundTripKeepsTheAccount()
	{
		Assert.False(DataManager.Instance.GetSaveData().IsHaveFile("l4dfps.bin"));

		Account account = DataManager.Instance.GetAccount();
		account.AddGold(1234);
		account.SetName("ann");
		account.AddInvenItem(1302);
		account.m_nCharSelectSlot = 1;
		account.GetPlayer().SetLevel(7);
		account.GetPlayer().m_EquipWeapon[2].nID = 2201;
		Save(DataManager.Instance.GetAccount());

		// As the lobby, the blocked and the warning scenes load it.
		Assert.True(DataManager.Instance.GetSaveData().IsHaveFile("l4dfps.bin"));
		DataManager.Instance.SetAccount(new Account());
		DataManager.Instance.SetAccount(Saved());

		Account loaded = DataManager.Instance.GetAccount();
		Assert.NotSame(account, loaded);
		Assert.Equal(1234, loaded.GetGold());
		Assert.Equal("ann", loaded.GetName());
		Assert.Equal(1302, loaded.m_InventoryItems[0].nID);
		Assert.Equal(7, loaded.GetPlayer().GetLevel());
		Assert.Equal(2201, loaded.GetPlayer().m_EquipWeapon[2].nID);
		Assert.Equal(1901, loaded.GetPlayer(0).m_EquipWeapon[0].nID);
	}

	/// <summary>
	/// Trace: MAX_GOLD plus 1 would be 1000001 and must stop at 1000000, and cash and free cash
	/// each go one past 80000 in a single call, so the caps must also hold for one oversized add.
	/// </summary>
	[Fact]
	public void CurrenciesStopAtTheCapsAndAtZero()
	{
		Account account = DataManager.Instance.GetAccount();
		account.AddGold(MAX_GOLD);
		account.AddGold(1);
		account.AddCash(MAX_CASH + 1);
		account.AddFreeCash(MAX_FREECASH + 1);
		Assert.Equal(MAX_GOLD, account.GetGold());
		Assert.Equal(MAX_CASH, account.GetCash());
		Assert.Equal(MAX_FREECASH, account.GetFreeCash());

		// Removing one more than the cap from a full balance must stop each currency at 0 instead
		// of going negative.
		account.RemoveGold(MAX_GOLD + 1);
		account.RemoveCash(MAX_CASH + 1);
		account.RemoveFreeCash(MAX_FREECASH + 1);
		Assert.Equal(0, account.GetGold());
		Assert.Equal(0, account.GetCash());
		Assert.Equal(0, account.GetFreeCash());
	}

	[Fact]
	public void StaminaStaysBetweenZeroAndMax()
	{
		Account account = DataManager.Instance.GetAccount();
		// A fresh account starts with full stamina.
		Assert.Equal(account.GetMaxStamina(), account.GetStamina());

		account.RemoveStamina(account.GetMaxStamina() + 1);
		Assert.Equal(0, account.GetStamina());

		// The lobby's first recovery on a new clock passes every hour since year 1.
		account.AddStamina((int)(DateTime.Now - DateTime.MinValue).TotalHours);
		// The hours since year 1 number in the millions, which still fits in an int, and stamina
		// must clamp at the max instead of going past it.
		Assert.Equal(account.GetMaxStamina(), account.GetStamina());
	}

	[Fact]
	public void WeaponsAreOwnedOncePerIdAndStartersComeEquipped()
	{
		Account account = DataManager.Instance.GetAccount();
		Assert.Equal(1901, account.GetPlayer(0).m_EquipWeapon[0].nID);
		Assert.Equal(1951, account.GetPlayer(0).m_EquipWeapon[1].nID);
		Assert.Equal(DataManager.Instance.GetWeaponData().GetDurability(1951), account.GetPlayer(0).m_EquipWeapon[1].nDurability);
		// A starter counts as owned, so adding its id again returns false.
		Assert.False(account.AddInvenWeapon(1901, 0));

		// A weapon added with character 0 is owned once per id: a second add returns false and
		// leaves exactly one 2201 entry.
		Assert.True(account.AddInvenWeapon(2201, 0));
		Assert.False(account.AddInvenWeapon(2201, 0));
		Assert.Single(account.m_InventoryWeapons, w => w.nID == 2201);

		// A character's starter: equipped by it, a non-pistol in slot 1.
		Assert.True(account.AddInvenWeapon(1952, 1002));
		InventoryWeapons starter = Array.Find(account.m_InventoryWeapons, w => w.nID == 1952);
		Assert.True(starter.bEquiped);
		Assert.Equal(1002, starter.nChar);
		Assert.Equal(1, starter.nSlot);
	}

	[Fact]
	public void ItemsStackInOneEntryUpToTheTableStack()
	{
		Account account = DataManager.Instance.GetAccount();
		int nMaxStack = DataManager.Instance.GetItemData().GetStack(1302);
		// Adding two more than the table's stack limit must keep a single 1302 entry, capped at
		// that limit. If the limit were 5, for instance, seven adds would leave one entry at 5
		// rather than a second entry.
		for (int i = 0; i < nMaxStack + 2; i++)
			account.AddInvenItem(1302);
		// A different id gets its own entry, starting at a stack of 1.
		account.AddInvenItem(1501);

		Assert.Single(account.m_InventoryItems, it => it.nID == 1302);
		Assert.Equal(nMaxStack, Array.Find(account.m_InventoryItems, it => it.nID == 1302).nStack);
		Assert.Equal(1, Array.Find(account.m_InventoryItems, it => it.nID == 1501).nStack);
	}

	[Fact]
	public void ExpThresholdsRiseToTheMaxLevel()
	{
		Account account = DataManager.Instance.GetAccount();
		// Each threshold must be strictly above the one before, from level 2 up to MAX_LEVEL 30.
		for (int nLevel = 2; nLevel <= MAX_LEVEL; nLevel++)
			Assert.True(account.GetMaxExp(nLevel) > account.GetMaxExp(nLevel - 1), "level " + nLevel);

		// The result screen levels up whenever exp reaches the threshold, even at the top.
		account.GetPlayer().SetLevel(MAX_LEVEL + 1);
		// SetLevel(31) is clamped to 30.
		Assert.Equal(MAX_LEVEL, account.GetPlayer().GetLevel());
	}

	[Fact]
	public void MissingIdsGiveDefaults()
	{
		// Id 0 is in no table, so every lookup falls back to 0, e_NONE or null. Text 9999 gives
		// null, and monster day 26, one past the 25 days, gives 0 HP.
		Assert.Equal(0, DataManager.Instance.GetWeaponData().GetDurability(0));
		Assert.Equal(WEAPON_TYPE.e_NONE, DataManager.Instance.GetWeaponData().GetType(0));
		Assert.Null(DataManager.Instance.GetWeaponData().GetPicture(0));
		Assert.Equal(0, DataManager.Instance.GetItemData().GetStack(0));
		Assert.Null(DataManager.Instance.GetTextData().GetComment(9999));
		Assert.Equal(0f, DataManager.Instance.GetMonsterData().GetHP(26));
	}

	[Fact]
	public void TablesHoldWhatTheCodeLooksUp()
	{
		WeaponData weapons = DataManager.Instance.GetWeaponData();
		ItemData items = DataManager.Instance.GetItemData();
		// GetID(i) turns a row index into an id. Each weapon id must also be an item of type
		// e_WEAPON with a level above 0.
		for (int i = 0; i < weapons.GetItemCount(); i++)
		{
			int nID = weapons.GetID(i);
			// The inventory and store buttons are named after the weapon and looked up again by name.
			Assert.Equal(nID, weapons.GetID(weapons.GetName(nID)));
			// The random box shows the weapons from the item table.
			Assert.Equal(ITEM_TYPE.e_WEAPON, items.GetType(nID));
			Assert.True(items.GetLevel(nID) > 0);
		}

		// These are the item ids the code looks up. Each must come back from its name by both
		// GetName and GetNameKr.
		int[] nItemIDs = { 1001, 1002, 1003, 1004, 1005, 1101, 1102, 1103, 1104, 1105, 1106, 1107, 1201, 1202, 1203, 1301, 1302, 1303, 1304, 1401, 1501 };
		foreach (int nID in nItemIDs)
		{
			Assert.Equal(nID, items.GetID(items.GetName(nID)));
			Assert.Equal(nID, items.GetID(items.GetNameKr(nID)));
		}

		// Days 1 to 25 each need a monster HP, unlike the 0 that day 26 gives above. Characters
		// 1001 to 1004 each need a speed.
		for (int nDay = 1; nDay <= 25; nDay++)
			Assert.True(DataManager.Instance.GetMonsterData().GetHP(nDay) > 0, "day " + nDay);
		for (int nChar = 1001; nChar <= 1004; nChar++)
			Assert.True(DataManager.Instance.GetPlayerData().GetSpeed(nChar) > 0, "character " + nChar);
	}

	[Fact]
	public void EveryTextTheCodeShowsExistsInBothLanguages()
	{
		int[] nTextIDs = {
			1001, 1002, 1003, 1004, 1005, 1006, 1007, 1009, 1010, 1015, 1016, 1017, 1018, 1019, 1020, 1021,
			1022, 1023, 1024, 1025, 1026, 1027, 1028, 1029, 1033, 1034, 1035, 1038, 1039, 1040,
			1101, 1102, 1103, 1104, 1105, 1191, 1192, 1193, 1194, 1195, 1196, 1197, 1198,
			1201, 1202, 1203, 1204, 1205, 1206, 1301, 1302, 1303, 1304, 1305, 1307, 1308, 1309, 1310,
			1311, 1312, 1313, 1314, 1315, 1316, 1501, 1502, 1503, 1504, 1505, 1506, 1507, 2001, 2002, 2003,
			// the TEXT constants
			1008, 1011, 1012, 1013, 1014, 1030, 1031, 1032, 1036, 1037, 1306 };
		foreach (int nID in nTextIDs)
		{
			// Each id needs non-empty text from both GetComment and GetComment_kr. A gap in either
			// table fails with the id in the message.
			Assert.False(string.IsNullOrEmpty(DataManager.Instance.GetTextData().GetComment(nID)), "text " + nID);
			Assert.False(string.IsNullOrEmpty(DataManager.Instance.GetTextData().GetComment_kr(nID)), "text_kr " + nID);
		}
	}

	[Fact]
	public void TodaysBestSurvivesASecondLobbyEntry()
	{
		// A new day: the lobby zeroes yesterday's best and stamps today.
		DataManager.Instance.GetAccount().m_nScore = 500;
		Save(DataManager.Instance.GetAccount());
		Boot.Start("Lobby");
		Host.Frame();
		Assert.Equal(0, DataManager.Instance.GetAccount().m_nScore);

		// Same day: a new best made after that is kept on the next entry.
		DataManager.Instance.GetAccount().m_nScore = 700;
		// The account is saved again before the second entry because the lobby loads it from the
		// save, as the round-trip test does.
		Save(DataManager.Instance.GetAccount());
		Boot.Start("Lobby");
		Host.Frame();
		Assert.Equal(700, DataManager.Instance.GetAccount().m_nScore);
	}
}
