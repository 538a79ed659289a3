/*
 * Drives an inventory screen. It shows the three equipped weapon slots with level-scaled stats,
 * damage-per-second figures, experience progress and character stats. It opens a list of owned
 * weapons or items for a clicked slot, equips or unequips entries, and fills detail popups with
 * enchant costs. The handlers read and write the account and player records held by
 * DataManager.Instance, and each equip or unequip is saved by copying the account into the save
 * data and writing it to SAVE.FILE. OnPressInventoryInfo must run before the list equip handlers
 * because it sets m_nSelectedSlot, and OnPressInvenInfoItem sets m_nInvenSelectItemID for the
 * popup equip button.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public partial class LobbyScene : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Fills the equipped-weapon overview in two passes. The first loop derives stats and text for
	/// each slot from the player's equipped weapons and the weapon table. The labels are then reset
	/// to empty defaults and overwritten only for slots whose ID is positive. Slots 0, 1 and 2 feed
	/// the pistol, primary and backup widgets, so the display needs Character.MAX_WEAPON_SLOT to be
	/// at least 3.
	/// </summary>
	private void RefreshOverviewEquipInfo()
	{
		int [] id = new int[Character.MAX_WEAPON_SLOT]; 
		int [] level = new int[Character.MAX_WEAPON_SLOT]; 
		int [] dura = new int[Character.MAX_WEAPON_SLOT]; 
		int [] dura_cnt = new int[Character.MAX_WEAPON_SLOT]; 
		string [] pic = new string[Character.MAX_WEAPON_SLOT]; 
		string[] message = new string[Character.MAX_WEAPON_SLOT];
		float[] refire = new float[Character.MAX_WEAPON_SLOT];
		float[] hit_chance = new float[Character.MAX_WEAPON_SLOT];
		float[] dmg = new float[Character.MAX_WEAPON_SLOT];
		float[] critical = new float[Character.MAX_WEAPON_SLOT];

		// Every slot is read, including empty ones with ID 0, but their results are used only
		// behind the id > 0 checks below.
		for (int i=0; i<Character.MAX_WEAPON_SLOT; i++)
		{
			id[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nID;
			level[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nLevel;
			dura[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nDurability;
			dura_cnt[i] = DataManager.Instance.GetWeaponData().GetDurability(id[i]);
			pic[i] = DataManager.Instance.GetWeaponData().GetPicture(id[i]);
			// Bullets grow 10% per level above 1, so a base of 30 at level 3 shows (int)(30 × 1.2)
			// = 36.
			message[i] = "Max Bullet: " + ((int)(DataManager.Instance.GetWeaponData().GetBullet(id[i])
				   * (1f + (level[i] - 1) * 0.1f))).ToString();
			message [i] += "     Magagines: " + DataManager.Instance.GetWeaponData().GetMagazine(id[i]).ToString () + "\n";
			// Reload and refire shrink 5% per level above 1 (a factor of 0.9 at level 3) and are
			// printed with two decimals.
			message [i] += "Reload: " + (DataManager.Instance.GetWeaponData ().GetReload (id [i]) * (1f - (level [i] - 1) * 0.05f)).ToString ("N2");
			message [i] += "     Refire: " + (DataManager.Instance.GetWeaponData ().GetRefire (id [i]) * (1f - (level [i] - 1) * 0.05f)).ToString ("N2") + "\n";
			// Damage is shown as a range from 90% to 110% of the base, both ends raised 5% per
			// level and truncated. A base of 20 at level 3 gives (int)19.8 = 19 to (int)24.2 = 24.
			message [i] += "Damage: " + ((int)(DataManager.Instance.GetWeaponData ().GetDamage (id [i]) * 0.9f * (1f + (level [i] - 1) * 0.05f))).ToString ();
			message [i] += "-" + ((int)(DataManager.Instance.GetWeaponData ().GetDamage (id [i]) * 1.1f * (1f + (level [i] - 1) * 0.05f))).ToString ();
			// Accuracy rises one point and critical half a point per level above 1.
			message [i] += "     Accurate: " + (DataManager.Instance.GetWeaponData ().GetAccurate (id [i]) + (level [i] - 1)).ToString () + "%\n";
			message [i] += "Critical: " + (DataManager.Instance.GetWeaponData ().GetCritical (id [i]) + (level [i] - 1) * 0.5f).ToString () + "%";
			message [i] += "     Range: " + DataManager.Instance.GetWeaponData ().GetDamageRange (id [i]).ToString ();

			// The level-scaled refire interval, inverted below to get shots per second.
			refire [i] = DataManager.Instance.GetWeaponData ().GetRefire (id [i]) * (1f - (level [i] - 1) * 0.05f);
			// Accuracy becomes a 0–1 hit probability, and dmg keeps the low end of the displayed
			// damage range, so the DPS figures below use minimum damage.
			hit_chance [i] = (DataManager.Instance.GetWeaponData ().GetAccurate (id [i]) + (level [i] - 1)) * 0.01f;
			dmg [i] = DataManager.Instance.GetWeaponData ().GetDamage (id [i]) * 0.9f * (1f + (level [i] - 1) * 0.05f);
			critical[i] = DataManager.Instance.GetWeaponData().GetCritical(id[i]) + (level[i] - 1) * 0.5f;
		}
		// These are the empty-slot defaults, which the id > 0 blocks below replace slot by slot.
		m_sprPistol.spriteName = "Gun_Empty";
		m_sprPrimary.spriteName = "Gun_Empty";
		m_sprBackup.spriteName = "Gun_Empty";
		m_lbPistolLv.text = "Not Equiped";
		m_lbPrimaryWeaponLv.text = "Not Equiped";
		m_lbBackupWeaponLv.text = "Not Equiped";
		m_lbPistolDur.text = string.Empty;
		m_lbPrimaryWeaponDur.text = string.Empty;
		m_lbBackupWeaponDur.text = string.Empty;

		// Exactly one branch runs because the second test is the complement of the first; the same
		// Korean-or-not choice selects localized text throughout this file. Every slot's state
		// label gets this text, and equipped slots then overwrite it with their stat message.
		if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
		{
			m_strMessage = DataManager.Instance.GetTextData().GetComment_kr (1301);
			m_lbPistolState.text = "  " + m_strMessage;
			m_lbPrimaryWeaponState.text = "  " + m_strMessage;
			m_lbBackupWeaponState.text = "  " + m_strMessage;
		}
		else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
		{
			m_strMessage = DataManager.Instance.GetTextData().GetComment(1301);
			m_lbPistolState.text = "  " + m_strMessage;
			m_lbPrimaryWeaponState.text = "  " + m_strMessage;
			m_lbBackupWeaponState.text = "  " + m_strMessage;
		}

		if (id[0] > 0)
		{
			m_sprPistol.spriteName = "Gun_" + pic [0];
			m_lbPistolLv.text = "Lv." + level [0].ToString ();
			// Durability reads current over maximum, and the maximum comes from the weapon table.
			m_lbPistolDur.text = dura [0].ToString () + "/" + dura_cnt [0].ToString ();
			m_lbPistolState.text = message [0];
		}
		if (id[1] > 0)
		{
			m_sprPrimary.spriteName = "Gun_" + pic [1];
			m_lbPrimaryWeaponLv.text = "Lv." + level [1].ToString ();
			m_lbPrimaryWeaponDur.text = dura [1].ToString () + "/" + dura_cnt [1].ToString ();
			m_lbPrimaryWeaponState.text = message [1];
		}
		if (id[2] > 0)
		{
			m_sprBackup.spriteName = "Gun_" + pic [2];
			m_lbBackupWeaponLv.text = "Lv." + level [2].ToString ();
			m_lbBackupWeaponDur.text = dura [2].ToString () + "/" + dura_cnt [2].ToString ();
			m_lbBackupWeaponState.text = message [2];
		}

		// Empty slots leave 0 in both arrays, so they print as 0.00 in the slash-separated labels.
		float[] dps1 = new float[Character.MAX_WEAPON_SLOT];
		float[] dps2 = new float[Character.MAX_WEAPON_SLOT];
		for (int i=0; i<Character.MAX_WEAPON_SLOT; i++)
		{
			if (id[i] > 0)
			{
				// Shots per second times hit chance times minimum damage: a refire of 0.5,
				// accuracy of 80% and damage of 18 give 2 × 0.8 × 18 = 28.8.
				dps1[i] = (1f / refire[i]) * hit_chance[i] * dmg[i];
				// Adds the expected critical bonus. dmg × 2 / (100 / critical) equals dmg × 2 ×
				// critical / 100, so with critical 10 the damage of 18 becomes 18 + 3.6 = 21.6,
				// and the figure is 2 × 0.8 × 21.6 = 34.56.
				dps2[i] = (1f / refire[i]) * hit_chance[i] * (dmg[i] + (dmg[i] * 2f / (100f / critical[i])));
			}
		}
		m_lbDps01.text = dps1[0].ToString("N2") + "/" + dps1[1].ToString("N2") + "/" + dps1[2].ToString("N2");
		m_lbDps02.text = dps2[0].ToString("N2") + "/" + dps2[1].ToString("N2") + "/" + dps2[2].ToString("N2");

		int lv = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
		int exp = DataManager.Instance.GetAccount().GetPlayer().GetExp();
		int nextexp = DataManager.Instance.GetAccount().GetMaxExp(lv);
		// Above level 1, progress is measured from the previous level's threshold: level 3 with
		// 250 exp, GetMaxExp(3) = 400 and GetMaxExp(2) = 200 shows 50/200. Level 1 shows raw exp
		// against its own threshold, and MAX_LEVEL or above shows "Max Level".
		if (lv <= 1)
		{
			m_lbExp01.text = exp.ToString() + "/" + nextexp.ToString();
		}
		else if (lv >= Character.MAX_LEVEL)
		{
			m_lbExp01.text = "Max Level";
		}
		else
		{
			int prevexp = DataManager.Instance.GetAccount().GetMaxExp(lv-1);
			m_lbExp01.text = (exp-prevexp).ToString() + "/" + (nextexp-prevexp).ToString();
		}

		// HP adds (0.15 + level × 0.01) of the base per level above 1, so a base of 100 at level 5
		// gives 100 + 100 × 0.2 × 4 = 180, and level 1 yields the base. Endurance grows 10% and
		// speed 1.5% of the base per level above 1, and each result is truncated.
		int hp = (int)(DataManager.Instance.GetPlayerData().GetHP(m_nCharacterID) 
					+ DataManager.Instance.GetPlayerData().GetHP(m_nCharacterID) * (0.15f + lv*0.01f) * (lv - 1));
		int endu = (int)(DataManager.Instance.GetPlayerData().GetEndurance(m_nCharacterID) 
					+ DataManager.Instance.GetPlayerData().GetEndurance(m_nCharacterID) * 0.1f * (lv - 1));
		int speed = (int)(DataManager.Instance.GetPlayerData().GetSpeed(m_nCharacterID) 
					+ DataManager.Instance.GetPlayerData().GetSpeed(m_nCharacterID) * 0.015f * (lv - 1));
		m_lbHealth01.text = "HP : " + hp.ToString();
		m_lbHealth02.text = "Endurance: " + endu.ToString() + " / Speed: " + speed.ToString();
	}

	/// <summary>
	/// Swaps the equip overview for the owned-items list and fills the list for the slot whose
	/// button was pressed. Weapon and item buttons both map to slot indices 0 to 2, which go into
	/// m_nSelectedSlot for the equip handlers. The pistol button passes true to
	/// SetInventoryWeaponList and the other two weapon buttons pass false.
	/// </summary>
	public void OnPressInventoryInfo(GameObject Button)
	{
		m_objPlayer_01.SetActive(false);
		m_objPlayer_02.SetActive(false);
		m_objPlayer_03.SetActive(false);
		m_objPlayer_04.SetActive(false);
		m_objInvenItemEquipInfo.SetActive(false);
		m_objInvenItemList.SetActive(true);

		if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
		{
			m_lbInvenClose.text = DataManager.Instance.GetTextData().GetComment_kr(1305);
		}
		else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
		{
			m_lbInvenClose.text = DataManager.Instance.GetTextData().GetComment(1305);
		}

		// The grid is emptied first so the list starts empty before it is filled for the new slot.
		if (m_objInvenItemGrid.GetComponent<InventoryItemAddList>().GetInventoryCount() > 0)
		{
			m_objInvenItemGrid.GetComponent<InventoryItemAddList>().RemoveAllInventoryList();
		}

		// A button with any other name leaves m_nSelectedSlot unchanged and the list empty.
		if (Button.name == "ib_Pistol_Info_bg")
		{
			m_nSelectedSlot = 0;
			m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryWeaponList(true);
		}
		else if (Button.name == "ib_PrimaryWeapon_Info_bg")
		{
			m_nSelectedSlot = 1;
			m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryWeaponList(false);
		}
		else if (Button.name == "ib_BackupWeapon_Info_bg")
		{
			m_nSelectedSlot = 2;
			m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryWeaponList(false);
		}
		else if (Button.name == "ib_ItemSlot_01")
		{
			m_nSelectedSlot = 0;
			m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryItemList();
		}
		else if (Button.name == "ib_ItemSlot_02")
		{
			m_nSelectedSlot = 1;
			m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryItemList();
		}
		else if (Button.name == "ib_ItemSlot_03")
		{
			m_nSelectedSlot = 2;
			m_objInvenItemGrid.GetComponent<InventoryItemAddList>().SetInventoryItemList();
		}
	}

	public void OnPressInvenInfoEnchant(GameObject Button)
	{
	}

	public void OnPressInvenEquip(GameObject Button)
	{
	}

	/// <summary>
	/// Reverses OnPressInventoryInfo. It clears and hides the list, restores the equip overview and
	/// shows the player object for the account's selected character slot 0 to 3; any other slot
	/// value leaves all four hidden.
	/// </summary>
	public void OnPressInvenListClose()
	{
		if (m_objInvenItemGrid.GetComponent<InventoryItemAddList>().GetInventoryCount() > 0)
		{
			m_objInvenItemGrid.GetComponent<InventoryItemAddList>().RemoveAllInventoryList();
		}

		m_objInvenItemEquipInfo.SetActive(true);
		m_objInvenItemList.SetActive(false);

		if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 0)
		{
			m_objPlayer_01.SetActive(true);
		}
		else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 1)
		{
			m_objPlayer_02.SetActive(true);
		}
		else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 2)
		{
			m_objPlayer_03.SetActive(true);
		}
		else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 3)
		{
			m_objPlayer_04.SetActive(true);
		}
	}

	/// <summary>
	/// Toggles a weapon from the list. The weapon name is the button name after its first three
	/// characters, resolved to an ID through the weapon table. If that weapon is already equipped,
	/// it is unequipped and the list stays open. Otherwise it replaces whatever occupies
	/// m_nSelectedSlot, the game is saved and the list closes.
	/// </summary>
	public void OnPressInvenEquipWeapon(GameObject Button)
	{
		string name = Button.name.Substring(3);
		
		int id = DataManager.Instance.GetWeaponData().GetID(name);
		
		// Unequip path: the first inventory entry with this ID that is flagged as equipped is
		// cleared. So is the player slot recorded in its nSlot, which may differ from
		// m_nSelectedSlot.
		for (int i=0; i<Character.MAX_INVENTORY_WEAPONS; i++)
		{
			if (id == DataManager.Instance.GetAccount().m_InventoryWeapons[i].nID
			    && DataManager.Instance.GetAccount().m_InventoryWeapons[i].bEquiped == true)
			{
				int slot = DataManager.Instance.GetAccount().m_InventoryWeapons[i].nSlot;
				DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[slot].nID = 0;
				DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[slot].nLevel = 0;
				DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[slot].nDurability = 0;
				DataManager.Instance.GetAccount().m_InventoryWeapons[i].bEquiped = false;
				DataManager.Instance.GetAccount().m_InventoryWeapons[i].bNew = false;
				DataManager.Instance.GetAccount().m_InventoryWeapons[i].nSlot = 0;
				DataManager.Instance.GetAccount().m_InventoryWeapons[i].nChar = 0;

				// The button reverts to "Equip" and the second label under the button's parent is
				// blanked, which depends on the order of labels in the list row.
				Button.GetComponentInChildren<UILabel>().text = "Equip";
				Transform parent = Button.transform.parent;
				UILabel[] labels = parent.GetComponentsInChildren<UILabel>();
				labels [1].text = string.Empty;

				RefreshIventroyEquipedWeaponInfo ();

				// Saving copies the whole account into the save data before writing, so every
				// change above has to be made first.
				DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
				DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
				return;
			}
		}
		
		// Equip path: entries sharing the ID currently in the selected slot lose their equipped
		// flag before the new weapon is marked.
		int oldid = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nID;
		for (int i=0; i<Character.MAX_INVENTORY_WEAPONS; i++)
		{
			if (oldid == DataManager.Instance.GetAccount().m_InventoryWeapons[i].nID)
			{
				DataManager.Instance.GetAccount().m_InventoryWeapons[i].bEquiped = false;
			}
		}
		
		// The new weapon's level and durability are copied from its inventory entry into the
		// player slot. nChar records the selected character as 1001 to 1004 for slots 0 to 3, or 0
		// for any other slot. If no entry has this ID, the player slot keeps its old contents, but
		// the save and close still run.
		for (int i=0; i<Character.MAX_INVENTORY_WEAPONS; i++)
		{
			if (id == DataManager.Instance.GetAccount().m_InventoryWeapons[i].nID)
			{
				DataManager.Instance.GetAccount().m_InventoryWeapons[i].bEquiped = true;
				DataManager.Instance.GetAccount().m_InventoryWeapons[i].bNew = false;
				DataManager.Instance.GetAccount().m_InventoryWeapons[i].nSlot = m_nSelectedSlot;

				int charid = 0;
				if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 0)
				{
					charid = 1001;
				}
				else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 1)
				{
					charid = 1002;
				}
				else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 2)
				{
					charid = 1003;
				}
				else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 3)
				{
					charid = 1004;
				}

				DataManager.Instance.GetAccount().m_InventoryWeapons[i].nChar = charid;
				DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nID = id;
				DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nLevel
					= DataManager.Instance.GetAccount().m_InventoryWeapons[i].nLevel;
				DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[m_nSelectedSlot].nDurability
					= DataManager.Instance.GetAccount().m_InventoryWeapons[i].nDurability;
			}
		}

		DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
		DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);

		RefreshIventroyEquipedWeaponInfo ();
		OnPressInvenListClose();
	}

	/// <summary>
	/// Toggles an item into a slot from either a list row or the popup's equip button. A stripped
	/// name of "ItemEquip_Button" means the popup, and the ID then comes from m_nInvenSelectItemID
	/// as set by OnPressInvenInfoItem; otherwise the name is looked up in the item table. An ID of
	/// 0 or below ends the call with nothing changed.
	/// </summary>
	public void OnPressInvenEquipItem(GameObject Button)
	{
		string name = Button.name.Substring(3);
		int id = 0;
		if (name == "ItemEquip_Button")
		{
			id = m_nInvenSelectItemID;
		}
		else
		{
			id = DataManager.Instance.GetItemData().GetID(name);
		}

		if (id <= 0)
		{
			return;
		}

		for (int i=0; i<Character.MAX_INVENTORY_ITEMS; i++)
		{
			if (id == DataManager.Instance.GetAccount().m_InventoryItems[i].nID)
			{
				// nEquipedSlot is one-based, with 0 meaning not equipped, so slot index 2 is
				// stored as 3 and 1 is subtracted here. An already equipped item is unequipped,
				// and the call ends with the list still open.
				if (DataManager.Instance.GetAccount().m_InventoryItems[i].nEquipedSlot > 0)
				{
					int slot = DataManager.Instance.GetAccount().m_InventoryItems[i].nEquipedSlot - 1;
					DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[slot].nID = 0;
					DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[slot].nStack = 0;
					DataManager.Instance.GetAccount().m_InventoryItems[i].nEquipedSlot = 0;
					DataManager.Instance.GetAccount().m_InventoryItems[i].nChar = 0;
					DataManager.Instance.GetAccount().m_InventoryItems[i].bNew = false;

					Button.GetComponentInChildren<UILabel>().text = "Equip";
					Transform parent = Button.transform.parent;
					UILabel[] labels = parent.GetComponentsInChildren<UILabel>();
					labels [1].text = string.Empty;

					RefreshIventroyEquipedItemInfo ();

					DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
					DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
					return;
				}

				// Enchant-type items are refused with a localized message box and nothing changes.
				// This check is reached only for an owned item that is not equipped.
				if (DataManager.Instance.GetItemData().GetType(id) == ITEM_TYPE.e_ENCHANT)
				{
					if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
					{
						m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1007);
					}
					else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
					{
						m_strMessage = DataManager.Instance.GetTextData().GetComment(1007);
					}
					SetMessageBox(true, MessageBoxType.e_None, m_strMessage, MESSAGE_TYPE.e_None);
					return;
				}
			}
		}

		// Entries holding the item currently in the selected slot are released before the new item
		// takes the slot.
		int oldid = DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[m_nSelectedSlot].nID;
		for (int i=0; i<Character.MAX_INVENTORY_ITEMS; i++)
		{
			if (oldid == DataManager.Instance.GetAccount().m_InventoryItems[i].nID)
			{
				DataManager.Instance.GetAccount().m_InventoryItems[i].nEquipedSlot = 0;
				DataManager.Instance.GetAccount().m_InventoryItems[i].nChar = 0;
			}
		}
		
		// The item ID and its stack count are copied into the player slot, and nChar uses the same
		// 1001 to 1004 mapping as weapons.
		for (int i=0; i<Character.MAX_INVENTORY_ITEMS; i++)
		{
			if (id == DataManager.Instance.GetAccount().m_InventoryItems[i].nID)
			{
				DataManager.Instance.GetAccount().m_InventoryItems[i].nEquipedSlot = m_nSelectedSlot + 1;
				DataManager.Instance.GetAccount().m_InventoryItems[i].bNew = false;

				int charid = 0;
				if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 0)
				{
					charid = 1001;
				}
				else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 1)
				{
					charid = 1002;
				}
				else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 2)
				{
					charid = 1003;
				}
				else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 3)
				{
					charid = 1004;
				}
				DataManager.Instance.GetAccount().m_InventoryItems[i].nChar = charid;
				DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[m_nSelectedSlot].nID = id;
				DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[m_nSelectedSlot].nStack 
					= DataManager.Instance.GetAccount().m_InventoryItems[i].nStack;
			}
		}

		DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
		DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);

		RefreshIventroyEquipedItemInfo ();

		// After the popup button, the popup is hidden and the overview and character are restored
		// directly, because the list was already hidden when the popup opened. A list button
		// closes through OnPressInvenListClose instead.
		if (name == "ItemEquip_Button")
		{
			m_objInventoryItemInfoPopup.SetActive(false);
			m_objInvenItemEquipInfo.SetActive(true);

			if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 0)
			{
				m_objPlayer_01.SetActive(true);
			}
			else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 1)
			{
				m_objPlayer_02.SetActive(true);
			}
			else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 2)
			{
				m_objPlayer_03.SetActive(true);
			}
			else if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 3)
			{
				m_objPlayer_04.SetActive(true);
			}
		}
		else
		{
			OnPressInvenListClose();
		}
	}

	/// <summary>
	/// Opens the weapon detail popup in place of the list. The weapon is resolved the same way as
	/// in the equip handler, by dropping the first three characters of the button name.
	/// </summary>
	public void OnPressInvenInfoWeapon(GameObject Button)
	{
		m_objInvenItemList.SetActive(false);
		m_objInventoryWeaponInfoPopup.SetActive(true);

		string name = Button.name.Substring(3);
		int id = DataManager.Instance.GetWeaponData().GetID(name);
		RefreshInvenInfoWeapon(id);
	}

	/// <summary>
	/// Fills the weapon popup with enchant costs, gold and cash success rates, the material sprite,
	/// and a stat sheet comparing the current level with the next. The ID is kept in m_nEnchantID,
	/// which the price lookup below reads.
	/// </summary>
	private void RefreshInvenInfoWeapon(int nID)
	{
		m_nEnchantID = nID;
		int dura_cnt = DataManager.Instance.GetWeaponData().GetDurability(nID);
		string sname = DataManager.Instance.GetWeaponData().GetName(nID);
		string pic = DataManager.Instance.GetWeaponData().GetPicture(nID);
		WEAPON_TYPE type = DataManager.Instance.GetWeaponData().GetType(nID);
		int level = 1;
		// A weapon not found in the inventory shows at level 1 with full durability. If several
		// entries match, the last one wins.
		int durability = dura_cnt;

		for (int i=0; i<Character.MAX_INVENTORY_WEAPONS; i++)
		{
			if (nID == DataManager.Instance.GetAccount().m_InventoryWeapons[i].nID)
			{
				level = DataManager.Instance.GetAccount().m_InventoryWeapons[i].nLevel;
				durability = DataManager.Instance.GetAccount().m_InventoryWeapons[i].nDurability;
			}
		}

		int price = DataManager.Instance.GetWeaponData().GetPrice(m_nEnchantID);
		float gold = price;
		// The cash cost starts from a tenth of the price by integer division (95 becomes 9), and
		// the material cost starts from 2. All three are then multiplied by 1.2 once per level: a
		// price of 1000 at level 2 gives gold 1440, cash 144 and material (int)2.88 = 2.
		float cash = price / 10;
		float mat = 2f;
		
		for (int i=0; i<level; i++)
		{
			gold = gold * 1.2f;
			cash = cash * 1.2f;
			mat = mat * 1.2f;
		}
		m_lbEnchatCostGold.text =((int)gold).ToString();
		m_lbEnchatCostCash.text = ((int)cash).ToString();

		if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
		{
			m_lbEnchatCostMat.text = DataManager.Instance.GetTextData().GetComment_kr(1312) + ((int)mat).ToString();
			m_lbEnchantGoldRate.text = DataManager.Instance.GetTextData().GetComment_kr(1313);
			m_lbEnchantCashRate.text = "100% " + DataManager.Instance.GetTextData().GetComment_kr(1313);
			m_lbEnchantClose.text = DataManager.Instance.GetTextData ().GetComment_kr (1305);

			// Gold success rate is 100% up to level 2, then drops 10% per level: 80% at level 4
			// and 30% at level 9. From level 10 the label keeps the text with no percentage. Cash
			// is always 100%.
			if (level <= 2)
			{
				m_lbEnchantGoldRate.text = "100% " + DataManager.Instance.GetTextData().GetComment_kr(1313);
			}
			else if (level <=9)
			{
				m_lbEnchantGoldRate.text = (100 - (level-2)*10).ToString() + "% " + DataManager.Instance.GetTextData().GetComment_kr(1313);
			}
		}
		else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
		{
			m_lbEnchatCostMat.text = DataManager.Instance.GetTextData().GetComment(1312) + ((int)mat).ToString();
			m_lbEnchantGoldRate.text = DataManager.Instance.GetTextData().GetComment(1313);
			m_lbEnchantCashRate.text = "100% " + DataManager.Instance.GetTextData().GetComment(1313);
			m_lbEnchantClose.text = DataManager.Instance.GetTextData ().GetComment (1305);

			if (level <= 2)
			{
				m_lbEnchantGoldRate.text = "100% " + DataManager.Instance.GetTextData().GetComment(1313);
			}
			else if (level <=9)
			{
				m_lbEnchantGoldRate.text = (100 - (level-2)*10).ToString() + "% " + DataManager.Instance.GetTextData().GetComment(1313);
			}
		}

		
		// From level 10 the three cost labels are replaced with "Max Level", overriding the values
		// just written.
		if (level >= 10)
		{
			m_lbEnchatCostGold.text = "Max Level";
			m_lbEnchatCostCash.text = "Max Level";
			m_lbEnchatCostMat.text = "Max Level";
		}

		// The enchant material sprite follows the weapon type, and a type not listed keeps the
		// previous sprite.
		if (type == WEAPON_TYPE.e_PISTOL)
		{
			m_sprEnachantMat.spriteName = "ui_item_Enchant_Pistol";
		}
		else if (type == WEAPON_TYPE.e_SHOTGUN)
		{
			m_sprEnachantMat.spriteName = "ui_item_Enchant_Shotgun";
		}
		else if (type == WEAPON_TYPE.e_AK47)
		{
			m_sprEnachantMat.spriteName = "ui_item_Enchant_AK";
		}
		else if (type == WEAPON_TYPE.e_M4)
		{
			m_sprEnachantMat.spriteName = "ui_item_Enchant_AR";
		}
		else if (type == WEAPON_TYPE.e_UZI)
		{
			m_sprEnachantMat.spriteName = "ui_item_Enchant_SMG";
		}
		else if (type == WEAPON_TYPE.e_RIPLE)
		{
			m_sprEnachantMat.spriteName = "ui_item_Enchant_Rifle";
		}
		else if (type == WEAPON_TYPE.e_SNIPER)
		{
			m_sprEnachantMat.spriteName = "ui_item_Enchant_Sniper";
		}

		// Each stat line shows the current value after the [ffffff] tag. For levels below 10 it
		// then shows the next level's value after [ffff00] and " > ", computed by using level in
		// place of level - 1. A reload base of 2.0 at level 3 reads 1.80 > 1.70.
		string message = "[ffffff]- Max Bullet: " + ((int)(DataManager.Instance.GetWeaponData().GetBullet(nID) * (1f + (level - 1) * 0.1f))).ToString();
		if (level < 10)
		{
			message = message + "[ffff00] > " + ((int)(DataManager.Instance.GetWeaponData().GetBullet(nID) * (1f + level * 0.1f))).ToString() + "\n";
		}
		else
		{
			message += "\n";
		}
		message = message + "[ffffff]- Magagines: " + DataManager.Instance.GetWeaponData().GetMagazine(nID).ToString () + "\n";
		message = message + "[ffffff]- Reload: " + (DataManager.Instance.GetWeaponData().GetReload(nID) * (1f - (level - 1) * 0.05f)).ToString ("N2");
		if (level < 10)
		{
			message = message + "[ffff00] > " + (DataManager.Instance.GetWeaponData().GetReload(nID) * (1f - level * 0.05f)).ToString ("N2") + "/s\n";
		}
		else
		{
			message += "\n";
		}
		message = message + "[ffffff]- Refire: " + (DataManager.Instance.GetWeaponData().GetRefire(nID) * (1f - (level - 1) * 0.05f)).ToString ("N2");
		if (level < 10)
		{
			message = message + "[ffff00] > " + (DataManager.Instance.GetWeaponData().GetRefire(nID) * (1f - level * 0.05f)).ToString ("N2") + "/s\n";
		}
		else
		{
			message += "\n";
		}
		message = message + "[ffffff]- Damage: " + ((int)(DataManager.Instance.GetWeaponData().GetDamage(nID) * 0.9f * (1f + (level - 1) * 0.05f))).ToString ();
		message = message + "-" + ((int)(DataManager.Instance.GetWeaponData().GetDamage(nID) * 1.1f * (1f + (level - 1) * 0.05f))).ToString ();
		if (level < 10)
		{
			message = message + "[ffff00] > " + ((int)(DataManager.Instance.GetWeaponData().GetDamage(nID) * 0.9f * (1f + level * 0.05f))).ToString ();
			message = message + "-" +((int)(DataManager.Instance.GetWeaponData().GetDamage(nID) * 1.1f * (1f + level * 0.05f))).ToString () + "\n";
		}
		else
		{
			message += "\n";
		}
		message = message + "[ffffff]- Accurate: " + (DataManager.Instance.GetWeaponData().GetAccurate(nID) + (level - 1)).ToString () + "%";
		if (level < 10)
		{
			message = message + "[ffff00] > " + (DataManager.Instance.GetWeaponData().GetAccurate(nID) + level).ToString () + "%\n";
		}
		else
		{
			message += "\n";
		}
		message = message + "[ffffff]- Critical: " + (DataManager.Instance.GetWeaponData().GetCritical(nID) + (level - 1)*0.5f).ToString ();
		if (level < 10)
		{
			message = message + "[ffff00] > " + (DataManager.Instance.GetWeaponData().GetCritical(nID) + level*0.5f).ToString() + "%\n";
		}
		else
		{
			message += "\n";
		}
		// Range has no level scaling and no next-level value.
		message = message + "[ffffff]- Range: " + DataManager.Instance.GetWeaponData().GetDamageRange(nID).ToString () + "\n";

		m_sprInvenWeapon.spriteName = "Gun_" + pic;
		m_lbInvenWeaponName.text = sname;
		m_lbInvenWeaponLv.text = "Lv." + level.ToString ();
		m_lbInvenWeaponDur.text = durability.ToString () + "/" + dura_cnt.ToString ();
		m_lbInvenWeaponState.text = message;
	}

	/// <summary>
	/// Opens the item popup in place of the list and records the item ID in m_nInvenSelectItemID
	/// for the popup's equip button. Viewing the item clears the new flag on every inventory entry
	/// with this ID. The name label shows the stripped button name, not a name from the item table.
	/// </summary>
	public void OnPressInvenInfoItem(GameObject Button)
	{
		m_objInvenItemList.SetActive(false);
		m_objInventoryItemInfoPopup.SetActive(true);

		string name = Button.name.Substring(3);
		int id = DataManager.Instance.GetItemData().GetID(name);
		m_nInvenSelectItemID = id;

		int stack = DataManager.Instance.GetItemData().GetStack(id);
		string pic = DataManager.Instance.GetItemData().GetPicture(id);
		// The stack label reads owned/max whenever the item stacks.
		int viewstack = 1;
		
		for (int i=0; i<Character.MAX_INVENTORY_ITEMS; i++)
		{
			if (id == DataManager.Instance.GetAccount().m_InventoryItems[i].nID)
			{
			DataManager.Instance.GetAccount().m_InventoryItems[i].bNew = false;
			viewstack = DataManager.Instance.GetAccount().m_InventoryItems[i].nStack;
			}
		}
		
		m_sprInvenItem.spriteName = pic;
		m_lbInvenItemName.text = name;
		// A maximum stack of 1 or less leaves the stack label blank; otherwise an item missing
		// from the inventory reads 1 over the maximum.
		if (stack <= 1)
		{
			m_lbInvenItemStack.text = string.Empty;
		}
		else
		{
			m_lbInvenItemStack.text = viewstack.ToString () + "/" + stack.ToString ();
		}

		if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
		{
			m_lbInvenItemState.text = DataManager.Instance.GetItemData().GetComment_kr(id);
			m_lbInvenItemEquip.text = DataManager.Instance.GetTextData().GetComment_kr (1309);
			m_lbInvenItemClose.text = DataManager.Instance.GetTextData().GetComment_kr (1305);
		}
		else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
		{
			m_lbInvenItemState.text = DataManager.Instance.GetItemData().GetComment(id);
			m_lbInvenItemEquip.text = DataManager.Instance.GetTextData().GetComment (1309);
			m_lbInvenItemClose.text = DataManager.Instance.GetTextData().GetComment (1305);
		}
	}
}
