/*
 * Checks the lobby's cash-pack purchase with the purchasing module set to refuse or to pay, and
 * checks each drop prefab picked up in Day01 against what it adds. The purchase tests call the
 * lobby handler directly after StartLobby. The drop tests go through Touch, which spawns a prefab
 * on the player and runs frames until the pickup removes it. PurchasesPay is static, so its value
 * carries from one test into the next unless it is reset.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The lobby's cash purchases and the drops a player picks up in a day.</summary>
public class LobbyPartTests : GameTest
{
	/// <summary>
	/// The pay flag is put back to false before the shared clean-up, so a paying test does not
	/// leave later purchases paid.
	/// </summary>
	public override void Dispose()
	{
		StandardPurchasingModule.PurchasesPay = false;
		base.Dispose();
	}

	[Fact]
	public void UnpaidPurchaseCreditsNothingAndSaysSo()
	{
		LobbyScene lobby = StartLobby();

		// PurchasesPay is not set here, so the buy credits no cash and opens the message box with
		// text 1041.
		lobby.OnBuyCashItem03();

		Assert.Equal(0, DataManager.Instance.GetAccount().GetCash());
		Assert.True(lobby.m_objMessageBox.activeSelf);
		Assert.Equal(DataManager.Instance.GetTextData().GetComment(1041), lobby.m_lbMessage.text);
	}

	[Fact]
	public void PaidPurchaseCreditsThePackAndSaves()
	{
		LobbyScene lobby = StartLobby();
		// This is set after the lobby is up and before the buy. Dispose turns it off again.
		StandardPurchasingModule.PurchasesPay = true;

		lobby.OnBuyCashItem03();

		// ShopBuyMoney.CHARGE_CASH_03 (internal to the game)
		Assert.Equal(1000, DataManager.Instance.GetAccount().GetCash());
		// Saved() reads the save file back, so this checks that the credit reached disk and not
		// only the live account.
		Assert.Equal(1000, Saved().GetCash());
		Assert.False(lobby.m_objMessageBox.activeSelf);
	}

	/// <summary>Drops item nItemID from prefab Item/strPrefab onto the player and runs frames; true when it is gone.</summary>
	static bool Touch(string strPrefab, int nItemID)
	{
		GameObject obj = GameObject.Instantiate(Resources.Load("Item/" + strPrefab)) as GameObject;
		obj.GetComponent<DropItemManager>().SetDropItem(nItemID);
		obj.transform.position = GameObject.FindGameObjectWithTag("Player").transform.position;
		// The 0.2 s of frames gives the pickup time to run. A Unity object destroyed by it
		// compares equal to null, which is what the method returns.
		Host.Run(0.2f);
		return obj == null;
	}

	[Fact]
	public void EachDropReachesItsTotal()
	{
		Boot.Start("Day01");
		Host.Run(0.5f);
		GameControl control = GameObject.Find("Main Camera").GetComponent<GameControl>();
		Account account = DataManager.Instance.GetAccount();

		int nGold = DataManager.Instance.m_nGold;
		Assert.True(Touch("Items_Gold", 9998));
		Assert.Equal(nGold + 100, DataManager.Instance.m_nGold);

		int nFreeCash = DataManager.Instance.m_nFreeCash;
		Assert.True(Touch("Items_Cash", 9999));
		Assert.Equal(nFreeCash + 10, DataManager.Instance.m_nFreeCash);

		Assert.True(Touch("Mat_Pistol", 1101));
		Assert.Contains(account.m_InventoryItems, st => st.nID == 1101 && st.nStack == 1);

		Assert.True(Touch("Weapon_Pistol", 2001));
		Assert.Contains(account.m_InventoryWeapons, st => st.nID == 2001);

		Assert.True(Touch("Items_Pills", 1302));
		Assert.Contains(1302, control.m_nItemSlot);
		Assert.Equal(DataManager.Instance.GetItemData().GetName(1302), control.m_lbInstanceMessage.text);

		// A magazine adds magazines to the weapons; an ammo box fills them back to their start.
		string strFull = control.m_lbMagazine.text;
		// The magazine text was read before either pickup, so the ammo box is judged against the
		// text the weapons started with.
		Assert.True(Touch("Items_Magarzine", 1201));
		Assert.NotEqual(strFull, control.m_lbMagazine.text);
		Assert.True(Touch("Items_Ammo", 1001));
		Assert.Equal(strFull, control.m_lbMagazine.text);
	}

	[Fact]
	public void ADropWithNoFreeSlotIsLost()
	{
		Boot.Start("Day01");
		Host.Run(0.5f);
		GameControl control = GameObject.Find("Main Camera").GetComponent<GameControl>();
		// Three pills fill all three item slots. The medic box is still removed on touch, but
		// m_nItemSlot keeps the three pills, so the box is lost.
		for (int i = 0; i < 3; i++)
			Assert.True(Touch("Items_Pills", 1302));

		Assert.True(Touch("Items_MedicBox", 1304));
		Assert.Equal(new[] { 1302, 1302, 1302 }, control.m_nItemSlot);
	}
}
