/*
 * Fills an NGUI grid with rows built from the account's inventory arrays, either all weapons,
 * pistols or the other weapons, or items. Each fill loops every slot and skips IDs of 0 or less.
 * It looks up names and pictures in the data tables, instantiates a row prefab under this
 * transform, fills its labels by child index and points both buttons at UI Root. It then
 * repositions the grid. Fills only append, so RemoveAllInventoryList empties the list first.
 */
using UnityEngine;

public class InventoryItemAddList : MonoBehaviour
{
	/// <summary>
	/// Counts rows added since the last clear; only AddItem uses it, placing each row 340 units
	/// right of -60, so the third row (count 2) starts at x 620 before the grid lays it out.
	/// </summary>
	int m_nItemCount;
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void InitItemList()
	{	 
		for( int nCount = 0; nCount < Character.MAX_INVENTORY_WEAPONS; nCount++ )
		{
			int nID = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].nID;	
			int nLevel = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].nLevel;	
			int nDurability = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].nDurability;	
			bool bEquiped = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].bEquiped;	
			bool bNew = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].bNew;
			
			string strName;
			string strPic;
			
			if( nID > 0 )
			{
				strName = DataManager.Instance.GetWeaponData().GetName( nID );
				strPic = DataManager.Instance.GetWeaponData().GetPicture( nID );
									
				AddItem( strName, strPic, nLevel, nDurability, bEquiped, bNew );
			}
		}	
		
		GetComponent<UIGrid>().Reposition();
	}
	
	void AddItem( string strName, string strPic, int nLevel, int nDurability, bool bEquiped, bool bNew )
	{
		GameObject obj = Instantiate( Resources.Load("UI/Lobby/SelectInvenWeapon"), new Vector3( -60 + ( m_nItemCount * 340 ), 0, 0 ), Quaternion.identity ) as GameObject;
		obj.transform.parent = this.transform;
		obj.transform.localScale = new Vector3( 1, 1, 1 );
				
		// Label and button order comes from the prefab's child order.
		UILabel[] lab = obj.GetComponentsInChildren<UILabel>();
		
		lab[0].text = strName;
		lab[1].text = string.Empty;
		// Equiped is set after New, so an equipped new weapon shows Equiped.
		if( bNew ) lab[1].text = "New";
		if( bEquiped ) lab[1].text = "Equiped";
		lab[2].text = "Lv." + nLevel;
		
		UISprite sprIcon = obj.GetComponentInChildren<UISprite>();
		sprIcon.spriteName = "Gun_" + strPic;
		
		UIButton[] ib = obj.GetComponentsInChildren<UIButton>();
		
		ib[0].GetComponent<UIButtonMessage>().target = GameObject.Find( "UI Root" );
		ib[0].name = "ib_" + strName;
		
		ib[1].GetComponent<UIButtonMessage>().target = GameObject.Find( "UI Root" );
		ib[1].name = "ib_" + strName;
		
		m_nItemCount++;
	}
	
	/// <summary>
	/// True lists only pistols and false lists every other weapon type.
	/// </summary>
	public void SetInventoryWeaponList( bool bPistol )
	{	 
		for( int nCount = 0; nCount < Character.MAX_INVENTORY_WEAPONS; nCount++ )
		{
			int nID = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].nID;	
			int nLevel = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].nLevel;	
			// Max durability comes from the weapon table and current durability from the account
			// slot, shown as current/max, e.g. 30/50.
			int nDurability = DataManager.Instance.GetWeaponData().GetDurability( nID );
			int nCurDurability = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].nDurability;	
			bool bEquiped = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].bEquiped;	
			bool bNew = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].bNew;
			int nChar = DataManager.Instance.GetAccount().m_InventoryWeapons[nCount].nChar;
			
			string strName;
			string strPic;

			if( nID > 0 )
			{
				strName = DataManager.Instance.GetWeaponData().GetName( nID );
				strPic = DataManager.Instance.GetWeaponData().GetPicture( nID );
				
				WEAPON_TYPE eType;
				
				eType = DataManager.Instance.GetWeaponData().GetType( nID );
				
				if( bPistol )
				{
					if( eType == WEAPON_TYPE.e_PISTOL )
					{
						AddInventoryWeaponList( strName, strPic, nLevel, nDurability, nCurDurability, bEquiped, bNew, nChar );
					}
				}
				else if( !bPistol )
				{
					if( eType != WEAPON_TYPE.e_PISTOL )
					{
						AddInventoryWeaponList( strName, strPic, nLevel, nDurability, nCurDurability, bEquiped, bNew, nChar );
					}
				}
			}
		}	
		
		GetComponent<UIGrid>().Reposition();
		// After the grid is laid out, the scroll view returns to its start for the new content.
		GetComponentInParent<UIScrollView>().ResetPosition();
	}
	
	void AddInventoryWeaponList( string strName, string strPic, int nLevel, int nDur, int nCurDur, bool bEquiped, bool bNew, int nChar )
	{
		GameObject obj = Instantiate( Resources.Load("UI/Lobby/SelectInvenWeapon"), new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
		obj.transform.parent = this.transform;
		obj.transform.localScale = new Vector3( 1, 1, 1 );
		
		// Maps the owner IDs 1001 to 1004 to select slots 0 to 3; any other ID stays -1 and never
		// matches the selected slot.
		int nEqiupChar = -1;
		
		if( nChar == 1001 ) nEqiupChar = 0;
		else if( nChar == 1002 ) nEqiupChar = 1;
		else if( nChar == 1003 ) nEqiupChar = 2;
		else if( nChar == 1004 ) nEqiupChar = 3;
		
		UILabel[] lab = obj.GetComponentsInChildren<UILabel>();
		
		lab[0].text = strName;
		lab[1].text = string.Empty;
		if( bNew ) lab[1].text = "New";
		if( bEquiped ) lab[1].text = "Equiped";
		lab[2].text = "Lv." + nLevel;
		lab[3].text = nCurDur + "/" + nDur;
		
		// Texts 1308 and 1309 come from the Korean or default table, depending on the account
		// language; label 5 is replaced below when the weapon is equipped.
		if( DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean )
		{
			lab[4].text = DataManager.Instance.GetTextData().GetComment_kr( 1308 );
			lab[5].text = DataManager.Instance.GetTextData().GetComment_kr( 1309 );
		}
		else if( DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean )
		{
			lab[4].text = DataManager.Instance.GetTextData().GetComment( 1308 );
			lab[5].text = DataManager.Instance.GetTextData().GetComment( 1309 );
		}
		
		// Equipped by the selected character shows text 1310; equipped by another character shows
		// that character's name before 1311.
		if( bEquiped )
		{
			if( DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean )
			{
				if( DataManager.Instance.GetAccount().m_nCharSelectSlot == nEqiupChar )
				{
					lab[5].text = DataManager.Instance.GetTextData().GetComment_kr( 1310 );
				}
				else
				{
					lab[5].text = DataManager.Instance.GetPlayerData().GetName( nChar ) + " " + DataManager.Instance.GetTextData().GetComment_kr( 1311 );
				}
			}
			else if( DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean )
			{
				if( DataManager.Instance.GetAccount().m_nCharSelectSlot == nEqiupChar )
				{
					lab[5].text = DataManager.Instance.GetTextData().GetComment( 1310 );
				}
				else
				{
					lab[5].text = DataManager.Instance.GetPlayerData().GetName( nChar ) + " " + DataManager.Instance.GetTextData().GetComment( 1311 );
				}
			}
		}
		
		UISprite sprIcon = obj.GetComponentInChildren<UISprite>();
		sprIcon.spriteName = "Gun_" + strPic;
		
		UIButton[] ib = obj.GetComponentsInChildren<UIButton>();

		ib[0].GetComponent<UIButtonMessage>().target = GameObject.Find( "UI Root" );
		ib[0].name = "ib_" + strName;
		
		ib[1].GetComponent<UIButtonMessage>().target = GameObject.Find( "UI Root" );
		ib[1].name = "ib_" + strName;
		
		ib[1].isEnabled = true;
		
		// The second button stays usable unless a different character holds the weapon.
		if( bEquiped && DataManager.Instance.GetAccount().m_nCharSelectSlot != nEqiupChar ) ib[1].isEnabled = false;
		
		m_nItemCount++;
	}
		
	public void SetInventoryItemList()
	{	 
		for( int nCount = 0; nCount < Character.MAX_INVENTORY_ITEMS; nCount++ )
		{
			int nID = DataManager.Instance.GetAccount().m_InventoryItems[nCount].nID;	
			int nStack = DataManager.Instance.GetAccount().m_InventoryItems[nCount].nStack;	
			int nEquipedSlot = DataManager.Instance.GetAccount().m_InventoryItems[nCount].nEquipedSlot;	
			bool bNew = DataManager.Instance.GetAccount().m_InventoryItems[nCount].bNew;
			int nChar = DataManager.Instance.GetAccount().m_InventoryItems[nCount].nChar;
			
			string strName;
			string strPic;
			
			if( nID > 0 )
			{
				strName = DataManager.Instance.GetItemData().GetName( nID );
				
				// Korean accounts get the Korean item name; all others keep the default name.
				if( DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean )
				{
					strName = DataManager.Instance.GetItemData().GetNameKr( nID );
				}
				
				strPic = DataManager.Instance.GetItemData().GetPicture( nID );
				
				int nMaxStack = DataManager.Instance.GetItemData().GetStack( nID );
				
				AddInventoryItemList( strName, strPic, nStack, nMaxStack, nEquipedSlot, bNew, nChar );
			}
		}	
		
		GetComponent<UIGrid>().Reposition();
		GetComponentInParent<UIScrollView>().ResetPosition();
	}
	
	void AddInventoryItemList( string strName, string strPic, int nStack, int nMaxStack, int nEquipedSlot, bool bNew, int nChar )
	{
		GameObject obj = Instantiate( Resources.Load("UI/Lobby/SelectInvenItem"), new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
		obj.transform.parent = this.transform;
		obj.transform.localScale = new Vector3( 1, 1, 1 );
		
		int nEqiupChar = -1;
		
		if( nChar == 1001 ) nEqiupChar = 0;
		else if( nChar == 1002 ) nEqiupChar = 1;
		else if( nChar == 1003 ) nEqiupChar = 2;
		else if( nChar == 1004 ) nEqiupChar = 3;
		
		UILabel[] lab = obj.GetComponentsInChildren<UILabel>();
		
		lab[0].text = strName;
		lab[1].text = string.Empty;
		if( bNew ) lab[1].text = "New";
		
		if( DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean )
		{
			lab[4].text = DataManager.Instance.GetTextData().GetComment_kr( 1307 );
			lab[5].text = DataManager.Instance.GetTextData().GetComment_kr( 1309 );
		}
		else if( DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean )
		{
			lab[4].text = DataManager.Instance.GetTextData().GetComment( 1307 );
			lab[5].text = DataManager.Instance.GetTextData().GetComment( 1309 );
		}
		
		// An item equipped in a slot replaces New with the character's name and slot number, and
		// label 5 and the second button follow the same selected-character rule as weapons.
		if( nEquipedSlot > 0 )
		{
			lab[1].text = DataManager.Instance.GetPlayerData().GetName( nChar ) + " Slot " + nEquipedSlot;
			
			if( DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean )
			{
				if( DataManager.Instance.GetAccount().m_nCharSelectSlot == nEqiupChar )
				{
					lab[5].text = DataManager.Instance.GetTextData().GetComment_kr( 1310 );
				}
				else
				{
					lab[5].text = DataManager.Instance.GetPlayerData().GetName( nChar ) + " " + DataManager.Instance.GetTextData().GetComment_kr( 1311 );
				}
			}
			else if( DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean )
			{
				if( DataManager.Instance.GetAccount().m_nCharSelectSlot == nEqiupChar )
				{
					lab[5].text = DataManager.Instance.GetTextData().GetComment( 1310 );
				}
				else
				{
					lab[5].text = DataManager.Instance.GetPlayerData().GetName( nChar ) + " " + DataManager.Instance.GetTextData().GetComment( 1311 );
				}
			}
		}
		
		lab[2].text = string.Empty;
		// The stack shows only for items whose max stack is above 2, e.g. 3/5; otherwise label 3
		// keeps the prefab's text.
		if( nMaxStack > 2 ) 
		{
		    lab[3].text = nStack + "/" + nMaxStack;
		}
						
		UISprite sprIcon = obj.GetComponentInChildren<UISprite>();
		// Item sprites use the picture name as is, while weapon rows add the Gun_ prefix.
		sprIcon.spriteName = strPic;
		
		UIButton[] ib = obj.GetComponentsInChildren<UIButton>();

		ib[0].GetComponent<UIButtonMessage>().target = GameObject.Find( "UI Root" );
		ib[0].name = "ib_" + strName;
		
		ib[1].GetComponent<UIButtonMessage>().target = GameObject.Find( "UI Root" );
		ib[1].name = "ib_" + strName;
		
		ib[1].isEnabled = true;
		
		if( nEquipedSlot > 0 && DataManager.Instance.GetAccount().m_nCharSelectSlot != nEqiupChar ) ib[1].isEnabled = false;
		
		m_nItemCount++;
	}		
	
	public void RemoveAllInventoryList()
	{
	    // Children are destroyed, then the grid's remaining children are destroyed and detached,
	    // so childCount reads 0 at once.
	    for (int i = 0; i < transform.childCount; i++)
	        NGUITools.DestroyImmediate(transform.GetChild(i).gameObject);
			
	    UIGrid grid = GetComponent<UIGrid>();
	    grid.transform.DestroyChildren();
	    grid.transform.DetachChildren();
		
		m_nItemCount = 0;
	}
	
	public int GetInventoryCount()
	{
		// Counts the rows actually under this transform, not m_nItemCount.
		return transform.childCount;
	}
}
