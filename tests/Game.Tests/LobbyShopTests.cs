/*
 * Drives the lobby through Commands lines ("press handler button", "click name", "set field
 * value", "wait seconds") the way a user would. Each test then checks the live account, the save
 * file read back with Saved(), and the per-device records in GameServer.Accounts. The first group
 * of tests follows what a player does. The second group pins the rules under it: caps, free cash
 * spent before bought cash, ad wait times and costs. DataManager's rank arrays and
 * GameServer.Accounts are shared between tests, so the constructor resets them and Dispose clears
 * the server accounts again.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The lobby's store, characters, attendance, ad rewards, ranking and options, pressed as a user does.</summary>
public class LobbyShopTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test. Without it,
	/// one test's rank lists or score records would show up in the next.
	/// </summary>
	public LobbyShopTests()
	{
		Array.Clear(DataManager.Instance.m_RankList);
		Array.Clear(DataManager.Instance.m_RankLength);
		DataManager.Instance.m_eRankType = RANK_TYPE.e_SCORE;
		GameServer.Accounts.Clear();
	}

	public override void Dispose()
	{
		GameServer.Accounts.Clear();
		base.Dispose();
	}

	static Account Acc { get { return DataManager.Instance.GetAccount(); } }

	/// <summary>
	/// This reads a UILabel's text from a named child of a rank row, such as Rank, Name, Score or
	/// Time.
	/// </summary>
	static string Label(Transform row, string strChild)
	{
		return row.Find(strChild).GetComponent<UILabel>().text;
	}

	// ---- what a player does ----

	[Fact]
	public void StoreListsWeaponsSellsGoldAndABoxAndBillingAnswersUnpaid()
	{
		// The account starts with 1000 gold and 100 bought cash for the gold-pack, weapon and box
		// purchases below.
		Acc.AddGold(1000);
		Acc.AddCash(100);
		LobbyScene lobby = StartLobby();

		Run("press OnPressStoreButton", "wait 0.1");
		// The store grid has one row for each entry in the weapon table.
		Assert.Equal(DataManager.Instance.GetWeaponData().GetItemCount(), GameObject.Find("StoreWeaponGrid").transform.childCount);
		Run("click ib_Revolver");
		Assert.True(lobby.m_objStoreWeaponPopup.activeSelf);
		Assert.Equal("Revolver", lobby.m_lbStoreWeaponName.text);
		Run("press OnPressCloseWeponItem");

		Run("press OnPressStoreSubTab ib_storeGold", "press OnPressBuyGoldButton ib_Gold01_BuyButton");
		// Before anything is paid, the confirm box joins texts 1015 and 1021 with a newline.
		Assert.Equal(Text(1015) + "\n" + Text(1021), lobby.m_lbMessage.text);
		Run("press OnPressMessageBoxButton ib_Yes");
		// The total is 1000 plus the pack's 1200. The 100 cash pays for the pack, leaving none.
		Assert.Equal(2200, Acc.GetGold());
		Assert.Equal(0, Acc.GetCash());

		// A weapon is sold once, for its price in gold.
		Run("click ib_Revolver", "press OnPressBuyWeaponItem", "click ib_Revolver", "press OnPressBuyWeaponItem");
		// 2200 minus a single price of 1200 leaves 1000. The second buy takes nothing, and only
		// one 2002 entry exists.
		Assert.Equal(1000, Acc.GetGold());
		Assert.Single(Acc.m_InventoryWeapons, w => w.nID == 2002);

		// A cash pack goes through billing, which does not pay here. The answer is text 1041 and
		// cash stays at 0.
		Run("press OnPressStoreSubTab ib_storeCash", "press OnPressBuyCashButton ib_Cash02_BuyButton", "press OnPressMessageBoxButton ib_Yes");
		Assert.Equal(Text(1041), lobby.m_lbMessage.text);
		Assert.Equal(0, Acc.GetCash());

		Run("press OnPressStoreSubTab ib_storeRandomBox", "press OnPressBuyRandomBox ib_BuyRandomBox_Gold", "wait 0.1");
		// The gold box takes the last 1000 gold and shows the item it gave.
		Assert.Equal(0, Acc.GetGold());
		Assert.True(lobby.m_objBuyRandomItem.activeSelf);
		Assert.NotEqual("", lobby.m_lbBuyItemName.text);
		// Each change was reported: +1200 for the pack, -1200 for the weapon, -1000 for the box.
		Assert.Equal(-1000, GameServer.Accounts[SystemInfo.deviceUniqueIdentifier].m_nGold);
	}

	[Fact]
	public void UnlockingACharacterForGoldGivesItsStarterWeaponsAndSelectsIt()
	{
		// The 30000 gold are all used up by the unlock below, so character 1002 costs exactly
		// that.
		Acc.AddGold(30000);
		LobbyScene lobby = StartLobby();

		Run("press OnPressCharacterButton", "press OnPressCharacterInfoPopup ib_SelectChar02");
		Assert.Equal("Name : " + DataManager.Instance.GetPlayerData().GetName(1002), lobby.m_lbCharacterPopup_Name.text);
		Run("press OnPressCharacterSelect");
		Assert.Equal(Text(1032) + "\n" + Text(1036), lobby.m_lbMessage.text);
		// The yes pays for the unlock, and select is pressed once more after it. The checks below
		// expect slot 1 to be the selected one.
		Run("press OnPressMessageBoxButton ib_Yes", "press OnPressCharacterSelect", "wait 0.1");

		Assert.Equal(0, Acc.GetGold());
		Assert.Equal(1, Acc.m_nCharSelectSlot);
		// There are three equip slots: the two starter weapons of character 1002, and the third
		// left empty.
		Assert.Equal(new[] { 1902, 1952, 0 }, Acc.GetPlayer().m_EquipWeapon.Select(w => w.nID));
		Assert.Contains(Acc.m_InventoryWeapons, w => w.nID == 1952 && w.nChar == 1002 && w.bEquiped);
		Assert.Equal(DataManager.Instance.GetPlayerData().GetName(1002), lobby.m_lbName.text);
		// Both the unlock flag and the selected slot must reach the save file.
		Assert.True(Saved().m_bOpenCharacter[1]);
		Assert.Equal(1, Saved().m_nCharSelectSlot);
	}

	[Fact]
	public void AttendanceCheckRewardsTheDayAndTheAdDoublesIt()
	{
		LobbyScene lobby = StartLobby();

		// The first day's check-in pays 500 gold, and the reward button then offers the same again
		// through an ad.
		Run("press OnPressAttendance");
		Assert.Equal(Text(1315), lobby.m_lbAttendanceCheck.text);
		Assert.True(lobby.m_btnAttendanceCheck.isEnabled);
		// Each is taken once: the button is disabled after it.
		Run("press OnPressAttendanceCheck", "wait 0.1", "press OnPressAttendanceCheck");
		Assert.Equal(500, Acc.GetGold());
		Assert.True(lobby.m_btnAttendance[0].transform.Find("Check").GetComponent<UISprite>().enabled);
		Assert.False(lobby.m_btnAttendanceCheck.isEnabled);
		Assert.True(lobby.m_btnAttendanceReward.isEnabled);

		// The reward is pressed twice. Gold rises by one more 500 to 1000 because the button is
		// off after the first press.
		Run("press OnPressBuyItemClose", "press OnPressAttendanceReward", "wait 0.2", "press OnPressAttendanceReward", "wait 0.2");
		Assert.Equal(1000, Acc.GetGold());
		Assert.False(lobby.m_btnAttendanceReward.isEnabled);
		// After the ad reward, the save holds one check-in and the 1000 gold.
		Assert.Equal(1, Saved().m_nAttendanceCount);
		Assert.Equal(1000, Saved().GetGold());
	}

	[Fact]
	public void AdRewardsGoldCashAndStaminaEachShowTheirWait()
	{
		// Stamina is emptied and its clock set to now. This offers the stamina ad and puts the
		// next recovery a full hour away.
		Acc.RemoveStamina(Acc.GetMaxStamina());
		Acc.m_tStaminaUsedTime = DateTime.Now;
		LobbyScene lobby = StartLobby();
		Assert.True(lobby.m_lbFreeGoldCharge.enabled);
		Assert.True(lobby.m_lbFreeStatminaCharge.enabled);

		// A second press while the gold ad waits gives nothing and shows the wait.
		Run("press OnPressAddGold", "wait 0.1", "press OnPressAddGold", "wait 0.1");
		// Only the first gold ad pays 500. The second press just shows the time left.
		Assert.Equal(500, Acc.GetGold());
		Assert.True(lobby.m_lbAddGold_Time.enabled);
		// The seconds are not zero-padded. The pattern allows 3:0, or 2:50 to 2:59 if the clock
		// ticks during the test.
		Assert.Matches("^Next Watch (3:0|2:5[0-9])$", lobby.m_lbAddGold_Time.text);

		// The cash ad gives 50 free cash and waits five minutes, shown as 5:0 or just under.
		Run("press OnPressAddCash", "wait 0.1", "press OnPressAddCash", "wait 0.1");
		Assert.Equal(50, Acc.GetFreeCash());
		Assert.Matches("^Next Watch (5:0|4:5[0-9])$", lobby.m_lbAddCash_Time.text);

		// The stamina ad is there only while stamina is empty; the next hour's recovery is shown.
		Run("press OnPressAddStamina", "wait 0.1", "press OnPressAddStamina", "wait 0.1", "press OnPressedRecoverTimeView");
		// The stamina ad gives one point. The recovery view then counts down the hour from 60:0.
		Assert.Equal(1, Acc.GetStamina());
		Assert.Matches("^Next Recover (60:0|59:5[0-9])$", lobby.m_lbStaminaRecover.text);

		// GameServer logs one entry for each ad reward paid, in order. The three refused second
		// presses add nothing.
		Assert.Equal(new[] { (int)ADS_REWARD.e_GOLD, (int)ADS_REWARD.e_CASH, (int)ADS_REWARD.e_STAMINA }, GameServer.Accounts[SystemInfo.deviceUniqueIdentifier].m_listAds);
		Assert.Equal(1, Saved().GetStamina());
	}

	[Fact]
	public void RankingRegistersANameSendsTodaysBestAndShowsEachList()
	{
		// The rival leads by score (900 against 120) and by time (400 against 300), but trails by
		// kills (5 against 40).
		GameServer.Accounts["rival"] = new GameServer.Account { m_bRanked = true, m_strName = "Ace", m_nLevel = 9, m_nScore = 900, m_nKill = 5, m_nTime = 400 };
		Acc.m_nScore = 120;
		Acc.m_nKills = 40;
		Acc.m_nTime = 300;
		// The rank time is set to now. The assert below expects opening the rank mode to report
		// the score of 120 to the server.
		Acc.m_tRankTime = DateTime.Now;
		LobbyScene lobby = StartLobby();
		Transform own = lobby.m_objRankListGrid.GetComponent<RankUserAddList>().m_objRankOnPlayer.transform;
		Transform list = lobby.m_objRankListGrid.transform;

		// The constructor selected score ranking, so the player's 120 sits second behind 900 and
		// the rival heads the list.
		Run("press OnPressModeSelect ib_Rank", "wait 0.5");
		Assert.Equal(120, GameServer.Accounts[SystemInfo.deviceUniqueIdentifier].m_nScore);
		Assert.Equal("2.", Label(own, "Rank"));
		Assert.Equal("120", Label(own, "Score"));
		Assert.Equal("Ace", Label(list.GetChild(0), "Name"));

		// The name Ace, which the rival already has, is refused with text 2003. The popup stays
		// open and the account keeps no name.
		Run("press OnPressNameChangePopup", "set m_ipRankNameReg Ace", "press OnPressNameRegButton", "wait 0.5");
		Assert.True(lobby.m_objRankRegistration.activeSelf);
		Assert.Equal(Text(2003), lobby.m_lbRankNameMessage.text);
		Assert.Null(Acc.GetName());
		// Zed is accepted, shown in the rank panel and written to the save.
		Run("set m_ipRankNameReg Zed", "press OnPressNameRegButton", "wait 0.5");
		Assert.Equal("Zed", lobby.m_lbRankName.text);
		Assert.Equal("Zed", Saved().GetName());

		// By kills, 40 beats 5, so the player is first and heads the list under the new name.
		Run("press OnPressRankListButton ib_RankKillTab", "wait 0.5");
		Assert.Equal("1.", Label(own, "Rank"));
		Assert.Equal("Zed", Label(own, "Name"));
		Assert.Equal(new[] { "Zed", "Ace" }, new[] { Label(list.GetChild(0), "Name"), Label(list.GetChild(1), "Name") });

		// By time, the rival's 400 ranks above the player's 300. The player is second again and
		// the second row reads 2.
		Run("press OnPressRankListButton ib_RankTimeTab", "wait 0.5");
		Assert.Equal("2.", Label(own, "Rank"));
		Assert.Equal("400", Label(list.GetChild(0), "Time"));
		Assert.Equal("2.", Label(list.GetChild(1), "Rank"));
	}

	[Fact]
	public void OptionsSwitchSoundMusicLanguageGraphicsAndControlAndAreSaved()
	{
		LobbyScene lobby = StartLobby();

		// One press each turns sound and music OFF and the language to Korean. Three right presses
		// end at graphics level 4. Normal control on with easy off gives controller 1.
		Run("press OnPressOptionMenuButton", "press OnPressSoundControl", "press OnPressMusicControl", "press OnPressChangeLanguage",
			"press OnPressChangeGraphics ib_Graphic_select_right", "press OnPressChangeGraphics ib_Graphic_select_right",
			"press OnPressChangeGraphics ib_Graphic_select_right",
			"set m_tgEasyControl off", "set m_tgNormalControl on", "set m_sldSensitive 0.8", "wait 0.1");
		Assert.Equal("OFF", lobby.m_lbSoundOption.text);
		Assert.Equal("OFF", lobby.m_lbMusicOption.text);
		Assert.Equal("한국어", lobby.m_lbLanguageOption.text);
		Assert.Equal(DataManager.Instance.GetTextData().GetComment_kr(1101), lobby.m_lbStageName[0].text);
		Assert.Equal("매우높음", lobby.m_lbGraphicsOption.text);
		// The slider's 0.8 is shown as 80 after the Korean text 1506.
		Assert.Equal(DataManager.Instance.GetTextData().GetComment_kr(1506) + "  ( 80 )", lobby.m_lbSensitive.text);

		// The save is read only after the panel closes, when all six options are expected to be
		// written.
		Run("press OnPressOptionClose");
		Account saved = Saved();
		Assert.False(saved.m_bSoundOption);
		Assert.False(saved.m_bMusicOption);
		Assert.Equal(SystemLanguage.Korean, saved.m_eLanguageOption);
		Assert.Equal(4, saved.m_nGraphics);
		Assert.Equal(1, saved.m_nController);
		Assert.Equal(0.8f, saved.m_fControlSensitive);
	}

	// ---- the rules it rests on ----

	[Fact]
	public void GoldPacksTakeFreeCashFirstAndStopAt300000Gold()
	{
		// With 60 free cash plus 100 bought, 160 is available in total.
		Acc.AddFreeCash(60);
		Acc.AddCash(100);
		LobbyScene lobby = StartLobby();

		// Gold02 costs more than the 160 available, so it is refused with text 1012 and no gold is
		// added.
		Run("press OnPressStoreButton", "press OnPressStoreSubTab ib_storeGold", "press OnPressBuyGoldButton ib_Gold02_BuyButton", "press OnPressMessageBoxButton ib_Yes");
		Assert.Equal(Text(1012), lobby.m_lbMessage.text);
		Assert.Equal(0, Acc.GetGold());

		Run("press OnPressBuyGoldButton ib_Gold01_BuyButton", "press OnPressMessageBoxButton ib_Yes");
		// Gold01 costs 100. The 60 free cash go first and the other 40 come from bought cash,
		// leaving 60.
		Assert.Equal(1200, Acc.GetGold());
		Assert.Equal(0, Acc.GetFreeCash());
		Assert.Equal(60, Acc.GetCash());

		// This brings gold to exactly 300000. At that total a gold pack is refused with text 1040
		// and the Yes button hidden, before anything is paid.
		Acc.AddGold(300000 - 1200);
		Run("press OnPressBuyGoldButton ib_Gold01_BuyButton");
		Assert.Equal(Text(1040), lobby.m_lbMessage.text);
		Assert.False(lobby.m_ibMessageYes.gameObject.activeSelf);
	}

	[Fact]
	public void CashPacksStopAt22000BoughtCash()
	{
		// At 22000 bought cash, a cash pack is refused with text 1039 and no Yes button.
		Acc.AddCash(22000);
		LobbyScene lobby = StartLobby();

		Run("press OnPressStoreButton", "press OnPressStoreSubTab ib_storeCash", "press OnPressBuyCashButton ib_Cash01_BuyButton");

		Assert.Equal(Text(1039), lobby.m_lbMessage.text);
		Assert.False(lobby.m_ibMessageYes.gameObject.activeSelf);
	}

	[Fact]
	public void CashUnlockTakesFreeCashFirstAndRefusesWhatCannotBePaid()
	{
		Acc.AddFreeCash(3000);
		Acc.AddCash(6000);
		LobbyScene lobby = StartLobby();

		// Character 3 costs 5000 cash. The 3000 free cash go first, then 2000 of the 6000 bought
		// cash, leaving 4000.
		Run("press OnPressCharacterButton", "press OnPressCharacterInfoPopup ib_SelectChar03", "press OnPressCharacterSelect", "press OnPressMessageBoxButton ib_Yes");
		Assert.True(Acc.m_bOpenCharacter[2]);
		Assert.Equal(0, Acc.GetFreeCash());
		Assert.Equal(4000, Acc.GetCash());
		EquipedWeapons[] starters = Acc.GetPlayer(2).m_EquipWeapon;
		Assert.Equal(new[] { 1903, 1953 }, new[] { starters[0].nID, starters[1].nID });
		// Its two starter weapons come at level 3, with durability 30 and 40.
		Assert.Equal(new[] { 3, 3 }, new[] { starters[0].nLevel, starters[1].nLevel });
		Assert.Equal(new[] { 30, 40 }, new[] { starters[0].nDurability, starters[1].nDurability });

		// With 4000 cash left, character 4 is refused with text 1010 and nothing is taken.
		Run("press OnPressCharacterInfoClose", "press OnPressCharacterInfoPopup ib_SelectChar04", "press OnPressCharacterSelect", "press OnPressMessageBoxButton ib_Yes");
		Assert.Equal(Text(1010), lobby.m_lbMessage.text);
		Assert.False(Acc.m_bOpenCharacter[3]);
		Assert.Equal(4000, Acc.GetCash());
	}

	[Fact]
	public void SecondAttendanceDayPutsItsItemInTheInventoryTwiceWithTheAd()
	{
		StartLobby();
		// The count is set once the lobby is up, so the next check-in is the second day's. It
		// gives one item 1301, and the ad reward gives a second.
		Acc.m_nAttendanceCount = 1;

		Run("press OnPressAttendance", "press OnPressAttendanceCheck", "press OnPressBuyItemClose", "press OnPressAttendanceReward", "wait 0.2");

		Assert.Contains(Acc.m_InventoryItems, st => st.nID == 1301 && st.nStack == 2);
		Assert.Contains(Saved().m_InventoryItems, st => st.nID == 1301 && st.nStack == 2);
	}

	[Fact]
	public void AFullAttendanceBoardStillOpensTheLobbyOnANewDay()
	{
		// 28 check-ins, the last one yesterday (on the 1st of a month the count restarts instead).
		Acc.m_nAttendanceCount = 28;
		// With 28 check-ins, the last one yesterday, today's entry must not run past the end of
		// the board.
		Acc.m_tAttendanceDate = DateTime.Now.AddDays(-1);
		// The game state is set to 0 before entry, and the lobby is expected to leave it at 3.
		DataManager.Instance.m_nGameState = 0;
		LobbyScene lobby = StartLobby();

		// Any exception during the lobby's set-up would show in the captured output. No line may
		// contain the word Exception.
		Assert.DoesNotContain(m_listOutput, s => s.Contains("Exception"));
		Assert.Equal(3, DataManager.Instance.m_nGameState);
		Assert.False(lobby.m_objBuyRandomItem.activeSelf);
	}

	[Fact]
	public void GoldAdWaitsThreeMinutesAndCashAdFive()
	{
		// This was 181 s ago: past the gold ad's 180 s wait, but 119 s short of the cash ad's 300
		// s. The wait shows as 1:59, or 1:58 if a second ticks.
		Acc.m_tAddGoldTime = DateTime.Now.AddSeconds(-181);
		Acc.m_tAddCashTime = DateTime.Now.AddSeconds(-181);
		LobbyScene lobby = StartLobby();

		Run("press OnPressAddGold", "press OnPressAddCash", "wait 0.1");

		Assert.Equal(500, Acc.GetGold());
		Assert.Equal(0, Acc.GetFreeCash());
		// The cash ad pays nothing and shows the 119 s left.
		Assert.Matches("^Next Watch (1:59|1:58)$", lobby.m_lbAddCash_Time.text);
	}

	[Fact]
	public void RandomBoxCostsAHundredCashAndItsAdWaitsFiveMinutes()
	{
		// 199 cash is enough for one 100-cash box but not two.
		Acc.AddCash(199);
		Acc.m_tRandomBoxTime = DateTime.Now.AddSeconds(-100);
		LobbyScene lobby = StartLobby();
		// The box ad was 100 s ago, so 200 s of its 300 s wait are left, shown as 3:20.
		Assert.Matches("^Next Watch (3:20|3:19)$", lobby.m_lbRandomBox_Time.text);
		// The ad box is still waiting, so no item popup opens.
		Run("press OnPressStoreButton", "press OnPressBuyRandomBox ib_BuyRandomBox_AD", "wait 0.1");
		Assert.False(lobby.m_objBuyRandomItem.activeSelf);

		// The first cash box takes 100 of the 199.
		Run("press OnPressBuyRandomBox ib_BuyRandomBox_Cash");
		Assert.Equal(99, Acc.GetCash());
		Assert.True(lobby.m_objBuyRandomItem.activeSelf);

		// The 99 left are short of 100, so the box is refused with text 1010 and cash stays.
		Run("press OnPressBuyItemClose", "press OnPressBuyRandomBox ib_BuyRandomBox_Cash");
		Assert.Equal(Text(1010), lobby.m_lbMessage.text);
		Assert.Equal(99, Acc.GetCash());
	}

	[Fact]
	public void EachShotgunOfTheBoxCanComeOut()
	{
		Acc.AddGold(400000);
		StartLobby();
		// Seeding Unity's random makes the 400 draws the same on every run. At 1000 gold a box,
		// the 400 boxes use the 400000 exactly.
		UnityEngine.Random.InitState(3);
		Run("press OnPressStoreButton", "press OnPressStoreSubTab ib_storeRandomBox");
		for (int i = 0; i < 400; i++)
			Run("press OnPressBuyRandomBox ib_BuyRandomBox_Gold", "press OnPressBuyItemClose");
		Assert.Contains(Acc.m_InventoryWeapons, w => w.nID == 2102);
		Assert.Contains(Acc.m_InventoryWeapons, w => w.nID == 2103);
	}
}
