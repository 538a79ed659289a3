// Stands in for the game's scene files: for each scene the code loads, the objects it starts with, named and tagged as the code looks them up.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
	public static void Register()
	{
		Host.Scenes["CompanyLogo"] = () => { MainCamera(); Obj("CompanyLogo").AddComponent<CompanyLogo>(); };
		Host.Scenes["Title"] = Title;
		Host.Scenes["VersionUpdate"] = () => { MainCamera(); Layout(Obj("UI Root").AddComponent<VersionUpdate>(), ":OnUpdateButton"); };
		// Confirm and Repair are the buttons the code enables and disables.
		Host.Scenes["blocked"] = () => { MainCamera(); Layout(Obj("UI Root").AddComponent<Blocked>(), "m_lbCode m_ibRepair:OnPressRepair m_ibConfirm:OnPressConfirm"); };
		Host.Scenes["warning"] = () => { MainCamera(); Layout(Obj("UI Root").AddComponent<Warning>(), "m_lbCode m_ibRepair:OnPressRepair m_ibConfirm:OnPressConfirm"); };
		Host.Scenes["Lobby"] = Lobby;
		Host.Scenes["Loading"] = () => { MainCamera(); Obj("UI Root").AddComponent<LoadingScene>(); };
		for (int nDay = 1; nDay <= 25; nDay++)
			Host.Scenes["Day" + nDay.ToString("00")] = Stage;
		Host.Scenes["Infinity"] = Stage;
		Host.Scenes["Ending_Airport"] = Ending;
	}

	static GameObject Obj(string strName, GameObject parent = null, string strTag = null)
	{
		GameObject obj = new GameObject(strName);
		if (parent != null)
		{
			obj.transform.parent = parent.transform;
			obj.transform.localPosition = Vector3.zero;
		}
		if (strTag != null)
			obj.tag = strTag;
		return obj;
	}

	static GameObject MainCamera()
	{
		GameObject obj = Obj("Main Camera", null, "MainCamera");
		obj.AddComponent<Camera>();
		return obj;
	}

	static void Light()
	{
		Obj("Directional light").AddComponent<Light>();
	}

	// The image effects the graphics option switches off sit on the camera beside the scene script.
	static void ImageEffects(GameObject obj)
	{
		obj.AddComponent<VignetteAndChromaticAberration>();
		obj.AddComponent<BloomAndFlares>();
		obj.AddComponent<ScreenSpaceAmbientOcclusion>();
	}

	static void Title()
	{
		GameObject camera = MainCamera();
		ImageEffects(camera);
		// The blinking label's text is the scene's; the code only switches it on and off.
		UILabel touch = Obj("m_lbTouchtoStart", camera).AddComponent<UILabel>();
		touch.text = "Touch to Start";
		TitleScene title = camera.AddComponent<TitleScene>();
		title.m_lbTouchtoStart = touch;
		// The whole screen is the start button.
		Layout(title, ":OnStartButton");
		Light();
	}

	// The lobby's screen: the account bar and the menu buttons stay up; each menu, popup and panel
	// that the code opens and closes holds the widgets and buttons it shows. No button sends
	// OnPressSelectChar01Button..04 (nothing places them, and they would pick a locked character
	// without its unlock) or the empty OnPressItemExtraction, OnPressInvenInfoEnchant, OnPressInvenEquip.
	const string c_strLobby = @"
		m_ibWorldBtn:OnPressWorldButton m_ibOverviewBtn:OnPressOverviewButton m_ibInventoryBtn:OnPressInventoryButton
		m_ibCharacterBtn:OnPressCharacterButton m_ibStoreBtn:OnPressStoreButton :OnPressOptionMenuButton :OnPressFaceBook
		:OnPressAddGold :OnPressAddCash :OnPressAddStamina :OnPressedRecoverTimeView:OnReleaseRecoverTimeView
		:OnPressAttendance{m_sprAttendanceNew}
		m_menuWorld{
			m_sprWorldmapBG
			m_ibStoryMode=ib_StoryMode:OnPressModeSelect{m_lbStoryMode} m_ibInfinite=ib_InfiniteMode:OnPressModeSelect{m_lbInfinityMode}
			m_ibRanking=ib_Rank:OnPressModeSelect{m_lbRanking}
			m_objStoryMode{
				m_sprMapPointer
				m_ibStage[0]:OnPressStage01Button{m_lbStageName[0]} m_ibStage[1]:OnPressStage02Button{m_lbStageName[1]}
				m_ibStage[2]:OnPressStage03Button{m_lbStageName[2]} m_ibStage[3]:OnPressStage04Button{m_lbStageName[3]}
				m_ibStage[4]:OnPressStage05Button{m_lbStageName[4]}
				m_objMapPreviewPopup{
					m_sprPreviewMap m_lbGameMapName m_lbGameInfo :OnPressGameMode{m_lbGameMode} m_tgItemDrop m_lbItemDrop
					m_ibDay[0]=ib_Day01:OnPressDayButton{m_lbDay[0] m_lbDayClear[0] m_sprDayOutline[0]}
					m_ibDay[1]=ib_Day02:OnPressDayButton{m_lbDay[1] m_lbDayClear[1] m_sprDayOutline[1]}
					m_ibDay[2]=ib_Day03:OnPressDayButton{m_lbDay[2] m_lbDayClear[2] m_sprDayOutline[2]}
					m_ibDay[3]=ib_Day04:OnPressDayButton{m_lbDay[3] m_lbDayClear[3] m_sprDayOutline[3]}
					m_ibDay[4]=ib_Day05:OnPressDayButton{m_lbDay[4] m_lbDayClear[4] m_sprDayOutline[4]}
					m_ibGameStart:OnPressStartButton{m_lbGameStart} m_ibPreviewClose:OnPressPreviewCloseButton
				}
			}
			m_objInfinite{
				m_lbRankName :OnPressNameChangePopup{m_lbRankButtonText}
				m_objInfinityMode{m_tgItemDropInfinity m_lbItemDropInfinity :OnPressInfinityStart{m_lbInfinityStart}}
				m_obRankingMode{
					:OnPressRankListButton ib_RankKillTab:OnPressRankListButton ib_RankTimeTab:OnPressRankListButton m_objRankListGrid
				}
			}
		}
		m_menuOverview{
			m_lbExp01 m_lbExp02 m_lbDps01 m_lbDps02 m_lbHealth01 m_lbHealth02
			m_objOverview{
				ib_Pistol_Info_bg:OnEquipItemInfo{m_sprPistol m_lbPistolLv m_lbPistolDur m_lbPistolState}
				ib_PrimaryWeapon_Info_bg:OnEquipItemInfo{m_sprPrimary m_lbPrimaryWeaponLv m_lbPrimaryWeaponDur m_lbPrimaryWeaponState}
				ib_BackupWeapon_Info_bg:OnEquipItemInfo{m_sprBackup m_lbBackupWeaponLv m_lbBackupWeaponDur m_lbBackupWeaponState}
			}
			m_objOverviewPopup{
				m_sprOverviewWeapon m_lbOverviewWeaponName m_lbOverviewWeaponLv m_lbOverviewWeaponDur m_lbOverviewWeaponState
				m_lbADRepairText m_lbRepairCost :OnEquipItemRepair{m_lbRepairButton} :OnEquipItemRepairAD{m_lbADRepairButton}
				:OnEquipItemInfoClose{m_lbRepairClose}
			}
		}
		m_menuInventory{
			m_objInvenItemEquipInfo{
				ib_Pistol_Info_bg:OnPressInventoryInfo{m_sprInvenPistol m_lbInvenPistolLv m_lbInvenPistolDur m_lbInvenPistolState}
				ib_PrimaryWeapon_Info_bg:OnPressInventoryInfo{m_sprInvenPrimary m_lbInvenPrimaryLv m_lbInvenPrimaryDur m_lbInvenPrimaryState}
				ib_BackupWeapon_Info_bg:OnPressInventoryInfo{m_sprInvenBackup m_lbInvenBackupLv m_lbInvenBackupDur m_lbInvenBackupState}
				ib_ItemSlot_01:OnPressInventoryInfo{m_sprItemSlotPic[0] m_lbItemSlotName[0] m_lbItemSlotStacks[0]}
				ib_ItemSlot_02:OnPressInventoryInfo{m_sprItemSlotPic[1] m_lbItemSlotName[1] m_lbItemSlotStacks[1]}
				ib_ItemSlot_03:OnPressInventoryInfo{m_sprItemSlotPic[2] m_lbItemSlotName[2] m_lbItemSlotStacks[2]}
			}
			m_objInvenItemList{InvenScrollView{m_objInvenItemGrid} :OnPressInvenListClose{m_lbInvenClose}}
			m_objInventoryWeaponInfoPopup{
				m_sprInvenWeapon m_lbInvenWeaponName m_lbInvenWeaponLv m_lbInvenWeaponDur m_lbInvenWeaponState
				m_sprEnachantMat m_lbEnchatCostMat m_lbEnchantAddMat
				ib_GoldEnchant_Button:OnPressEnchantItem{m_lbEnchatCostGold m_lbEnchantGoldRate}
				ib_CashEnchant_Button:OnPressEnchantItem{m_lbEnchatCostCash m_lbEnchantCashRate}
				:OnPressEnchantClose{m_lbEnchantClose}
			}
			m_objInventoryItemInfoPopup{
				m_sprInvenItem m_lbInvenItemName m_lbInvenItemStack m_lbInvenItemState
				ib_ItemEquip_Button:OnPressInvenEquipItem{m_lbInvenItemEquip} :OnPressItemInfoClose{m_lbInvenItemClose}
			}
		}
		m_menuCharacter{
			m_objCharacterMenu{
				ib_SelectChar01:OnPressCharacterInfoPopup{m_sprSelectedChar01} ib_SelectChar02:OnPressCharacterInfoPopup{m_sprSelectedChar02}
				ib_SelectChar03:OnPressCharacterInfoPopup{m_sprSelectedChar03} ib_SelectChar04:OnPressCharacterInfoPopup{m_sprSelectedChar04}
			}
			m_objCharacterPopupInfo{
				m_lbCharacterPopup_Name m_lbCharacterPopup_Info :OnPressCharacterSelect{m_lbSelectButtonText m_sprUnlockMoneyIcon}
				:OnPressCharacterInfoClose
			}
		}
		m_menuStore{
			m_ibRandomBoxTab=ib_storeRandomBox:OnPressStoreSubTab m_ibBuyGoldTab=ib_storeGold:OnPressStoreSubTab
			m_ibBuyCashTab=ib_storeCash:OnPressStoreSubTab
			m_objStoreWeaponList{StoreWeaponGrid}
			-m_objStoreWeaponPopup{
				m_sprStoreWeaponPic m_lbStoreWeaponName m_lbStoreWeaponState m_sprStoreWeaponMoney m_lbStoreWeaponPrice
				:OnPressBuyWeaponItem :OnPressCloseWeponItem
			}
			m_objStoreTabRandomBox{
				ib_BuyRandomBox_Gold:OnPressBuyRandomBox ib_BuyRandomBox_Cash:OnPressBuyRandomBox
				m_ibRadomBox_AD=ib_BuyRandomBox_AD:OnPressBuyRandomBox{m_lbRandomBox_Time}
			}
			m_objStoreTabBuyGold{
				ib_Gold01_BuyButton:OnPressBuyGoldButton ib_Gold02_BuyButton:OnPressBuyGoldButton ib_Gold03_BuyButton:OnPressBuyGoldButton
				ib_Gold04_BuyButton:OnPressBuyGoldButton ib_Gold05_BuyButton:OnPressBuyGoldButton ib_Gold06_BuyButton:OnPressBuyGoldButton
			}
			m_objStoreTabBuyCash{
				ib_Cash01_BuyButton:OnPressBuyCashButton ib_Cash02_BuyButton:OnPressBuyCashButton ib_Cash03_BuyButton:OnPressBuyCashButton
				ib_Cash04_BuyButton:OnPressBuyCashButton ib_Cash05_BuyButton:OnPressBuyCashButton ib_Cash06_BuyButton:OnPressBuyCashButton
			}
		}
		m_objOptionMenu{
			:OnPressSoundControl{m_lbSoundOption} :OnPressMusicControl{m_lbMusicOption} :OnPressChangeLanguage{m_lbLanguageOption}
			ib_Graphic_select_left:OnPressChangeGraphics m_lbGraphicsOption ib_Graphic_select_right:OnPressChangeGraphics
			m_lbControllerSetup m_lbEasyControl m_tgEasyControl m_lbNormalControl m_tgNormalControl m_lbSensitive m_sldSensitive
			:OnPressOptionClose
		}
		m_objRankRegistration{m_lbRankNameMessage m_ipRankNameReg :OnPressNameRegButton}
		m_objAttendance{
			m_lbAttendance m_btnAttendanceCheck:OnPressAttendanceCheck{m_lbAttendanceCheck m_sprAttendCheckNew}
			m_btnAttendanceReward:OnPressAttendanceReward{m_lbAttendanceReward2X m_sprAttendRewardNew}
			:OnPressAttendance{m_lbAttendanceClose}
		}
		m_objBuyRandomItem{m_sprBuyItemEffect m_sprBuyItemPic m_lbBuyItemName m_lbBuyItemComment :OnPressBuyItemClose{m_lbBuyItemClose}}
		m_objMessageBox{
			m_lbMessage m_ibMessageYes=ib_Yes:OnPressMessageBoxButton m_ibMessageNo=ib_No:OnPressMessageBoxButton
			m_ibMessageOK=ib_OK:OnPressMessageBoxButton
		}";

	static void Lobby()
	{
		MainCamera();
		Light();
		LobbyScene lobby = Obj("UI Root").AddComponent<LobbyScene>();
		Layout(lobby, c_strLobby);

		// The inventory list's grid, inside its scroll view.
		lobby.m_objInvenItemGrid.AddComponent<UIGrid>();
		lobby.m_objInvenItemGrid.AddComponent<InventoryItemAddList>();
		lobby.m_objInvenItemGrid.transform.parent.gameObject.AddComponent<UIScrollView>();

		// The store's weapon list.
		GameObject store = lobby.m_objStoreWeaponList.transform.Find("StoreWeaponGrid").gameObject;
		store.AddComponent<UIGrid>();
		store.AddComponent<StoreWeaponItemAddList>();

		// Ranking: the list grid and, beside it (the list clears its children), the first-place row.
		lobby.m_objRankListGrid.AddComponent<UIGrid>();
		RankUserAddList rank = lobby.m_objRankListGrid.AddComponent<RankUserAddList>();
		rank.m_objRankOnPlayer = Obj("m_objRankOnPlayer", lobby.m_obRankingMode);
		Prefabs.RankRow(rank.m_objRankOnPlayer, false);

		// Attendance board: 28 buttons, each with its AttendanceButton (button image, day label,
		// item image, item name, check mark).
		for (int i = 0; i < lobby.m_btnAttendance.Length; i++)
		{
			GameObject button = Obj("m_btnAttendance[" + i + "]", lobby.m_objAttendance);
			button.AddComponent<UISprite>();
			button.AddComponent<BoxCollider>();
			lobby.m_btnAttendance[i] = button.AddComponent<UIButton>();
			Obj("Day", button).AddComponent<UILabel>().text = "Day " + (i + 1);
			Obj("ItemIcon", button).AddComponent<UISprite>();
			Obj("ItemName", button).AddComponent<UILabel>();
			Obj("Check", button).AddComponent<UISprite>();
			button.AddComponent<AttendanceButton>();
		}
	}

	/// <summary>
	/// Lays out a script's objects from the words of strLayout, each a new object inside the object
	/// before the nearest open "{":
	/// FIELD (or FIELD[i]) is the script's link, named so, with the field's component; FIELD=NAME is
	/// named NAME (the name the code compares); another word is a plain object of that name.
	/// ":HANDLER" makes the object a button (UIButton and a UIButtonMessage sending HANDLER to the
	/// script); with no name before it, it is named after HANDLER; ":PRESS:RELEASE" sends both, as
	/// a button held and let go. A leading "-" saves the object inactive.
	/// </summary>
	static void Layout(MonoBehaviour script, string strLayout)
	{
		Stack<GameObject> parents = new Stack<GameObject>();
		GameObject parent = script.gameObject, last = null;
		foreach (string strWord in strLayout.Replace("{", " { ").Replace("}", " } ").Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
		{
			if (strWord == "{")
			{
				parents.Push(parent);
				parent = last;
				continue;
			}
			if (strWord == "}")
			{
				parent = parents.Pop();
				continue;
			}
			string[] strParts = strWord.TrimStart('-').Split(':');
			string[] strNames = strParts[0].Split('=');
			last = Obj(strNames[strNames.Length - 1] != "" ? strNames[strNames.Length - 1] : strParts[1], parent);
			if (strNames[0] != "")
				Link(script, strNames[0], last);
			for (int i = 1; i < strParts.Length; i++)
			{
				if (last.GetComponent<UIButton>() == null)
					last.AddComponent<UIButton>();
				UIButtonMessage message = last.AddComponent<UIButtonMessage>();
				message.target = script.gameObject;
				message.functionName = strParts[i];
			}
			if (strWord.StartsWith("-"))
				last.SetActive(false);
		}
	}

	// Sets the script's field strField ("name" or "name[i]"), if it has one, to obj or its component.
	static void Link(MonoBehaviour script, string strField, GameObject obj)
	{
		int nBracket = strField.IndexOf('[');
		FieldInfo field = script.GetType().GetField(nBracket < 0 ? strField : strField.Substring(0, nBracket));
		if (field == null)
			return;
		Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
		object value = type == typeof(GameObject) ? obj : (object)(obj.GetComponent(type) ?? obj.AddComponent(type));
		if (nBracket < 0)
			field.SetValue(script, value);
		else
			((Array)field.GetValue(script)).SetValue(value, int.Parse(strField.Substring(nBracket + 1).TrimEnd(']')));
	}

	// Day01..Day25 and Infinity: the play camera with GameControl, the sun, the ground (bodies
	// fall), where the player starts, the exit that ends a day, one car whose alarm a bullet can
	// set off, a car that drives, the minimap and a blinking sign.
	static void Stage()
	{
		GameObject camera = MainCamera();
		GameControl control = camera.AddComponent<GameControl>();
		Light();

		// The play buttons (fire and punch are held and let go), the item slots named as
		// OnPressItemSlot compares them, and the pause menu, result popup and message box holding
		// what they show and their buttons.
		Layout(control, @"
			:OnButtonFirePress:OnButtonFireRelease :OnButtonPunchPress:OnButtonPunchRelease :OnGrenadeThrow :OnButtonReloadWeapon
			:OnButtonChangeWeapon :OnPressPauseMenu
			m_ibItemSlot[0]=ib_ItemSlot01Button:OnPressItemSlot{m_sprItemSlotIcon[0]}
			m_ibItemSlot[1]=ib_ItemSlot02Button:OnPressItemSlot{m_sprItemSlotIcon[1]}
			m_ibItemSlot[2]=ib_ItemSlot03Button:OnPressItemSlot{m_sprItemSlotIcon[2]}
			m_objPauseMenu{
				:OnPressResume{m_lbResume} :OnpressBackToLobby{m_lbBacktoLobby} m_lbControllerSetup m_lbEasyControl m_tgEasyControl
				m_lbNormalControl m_tgNormalControl m_lbSensitive m_sldSensitive
			}
			m_objResultPopup{
				m_sprResultPopup m_sprResultText m_sprResultStar1 m_sprResultStar2 m_sprResultStar3 m_sprResultCheck1 m_sprResultCheck2
				m_sprResultCheck3 m_sprResultCheck4 m_sprResultExp m_lbResultLv m_lbResultExpReward m_lbResultGoldReward
				m_lbResultScoreReward m_lbHitRate m_lbZombieKill m_lbCombo :OnPressResultPopup
			}
			m_objMessageBox{
				m_lbMessage m_ibMessageYes=ib_Yes:OnPressMessageBoxButton m_ibMessageNo=ib_No:OnPressMessageBoxButton
				m_ibMessageOK=ib_OK:OnPressMessageBoxButton
			}");

		GameObject ground = Obj("Ground");
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		ground.AddComponent<BoxCollider>().size = new Vector3(1000f, 1f, 1000f);

		Obj("Start", null, "Start").transform.position = new Vector3(0f, 0f, 0f);

		GameObject exit = Obj("Exit", null, "Exit");
		exit.transform.position = new Vector3(0f, 1f, 26f);
		exit.AddComponent<BoxCollider>().size = new Vector3(10f, 4f, 2f);

		GameObject car = Obj("AlarmVehicle", null, "AlarmVehicles");
		car.transform.position = new Vector3(30f, 1f, 12f);
		car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4.5f);

		// A car that drives (steering wheel and throttle, or the arrow keys).
		GameObject drivable = Obj("Car");
		drivable.transform.position = new Vector3(-30f, 1f, 12f);
		drivable.AddComponent<CharacterController>();
		drivable.AddComponent<CarMove>();

		// The minimap: the camera GameControl keeps over the player, held by UIViewport to the
		// HUD's map frame (two corners in front of the play camera), with the map's player marker.
		GameObject miniMap = Obj("MiniMap Camera");
		control.m_MiniMapCamera = miniMap.AddComponent<Camera>();
		UIViewport viewport = miniMap.AddComponent<UIViewport>();
		viewport.topLeft = Obj("MiniMapTopLeft", camera).transform;
		viewport.topLeft.localPosition = new Vector3(0.5f, 0.5f, 1f);
		viewport.bottomRight = Obj("MiniMapBottomRight", camera).transform;
		viewport.bottomRight.localPosition = new Vector3(0.9f, 0.1f, 1f);
		miniMap.AddComponent<InGameMap>();

		// A blinking sign and the light it casts.
		GameObject sign = Obj("Sign");
		sign.AddComponent<MeshRenderer>();
		sign.AddComponent<SignBlink>();
		GameObject signLight = Obj("SignLight");
		signLight.AddComponent<Light>();
		signLight.AddComponent<SignLightBlink>();
	}

	// The ending: the plane the camera follows, on its own, with its engine sound.
	static void Ending()
	{
		GameObject camera = MainCamera();
		ImageEffects(camera);
		camera.AddComponent<AudioSource>();
		GameObject plane = Obj("Airplane");
		plane.AddComponent<AudioSource>();
		GameEnding ending = camera.AddComponent<GameEnding>();
		ending.m_objPlayer = plane;
		// The credits' skip button (its label's text is the scene's) sends the scene's one handler.
		Layout(ending, "m_ibSkipStffRoll:OnPressResultPopup m_lbSkipStffRoll");
		ending.m_lbSkipStffRoll.text = "Skip";
		Light();
	}
}
