using UnityEngine;

using UnityEngine.Purchasing; // IStoreListener
using System;

#if (UNITY_ANDROID && GOOGLEMARKET)
using GooglePlayGames;
using GooglePlayGames.BasicApi;
#endif
#if UNITY_IOS
using UnityEngine.Advertisements;
#endif

public partial class LobbyScene : MonoBehaviour, IStoreListener
{
	#region [GUI - Update] ===========================================================

	void UpdateNotify()
	{
		//Notify Att.
		if( m_sprAttendanceNew.enabled )
		{
			if (!m_bAttendanceNotifyBlink)
			{
				m_sprAttendanceNew.alpha -= Time.deltaTime * 2.0f;
				
				if (m_sprAttendanceNew.alpha <= 0)
				{
					m_sprAttendanceNew.alpha = 0;
					m_bAttendanceNotifyBlink = true;
				}
			}
			else
			{
				m_sprAttendanceNew.alpha += Time.deltaTime * 2.0f;
				
				if (m_sprAttendanceNew.alpha >= 1.0f)
				{
					m_sprAttendanceNew.alpha = 1.0f;
					m_bAttendanceNotifyBlink = false;
				}
			}			
		}
		if( m_sprAttendCheckNew.enabled )
		{
			if (!m_bAttendCheckNotifyBlink)
			{
				m_sprAttendCheckNew.alpha -= Time.deltaTime * 2.0f;
				
				if (m_sprAttendCheckNew.alpha <= 0)
				{
					m_sprAttendCheckNew.alpha = 0;
					m_bAttendCheckNotifyBlink = true;
				}
			}
			else
			{
				m_sprAttendCheckNew.alpha += Time.deltaTime * 2.0f;
				
				if (m_sprAttendCheckNew.alpha >= 1.0f)
				{
					m_sprAttendCheckNew.alpha = 1.0f;
					m_bAttendCheckNotifyBlink = false;
				}
			}			
		}
		if( m_sprAttendRewardNew.enabled )
		{
			if (!m_bAttendRewardNotifyBlink)
			{
				m_sprAttendRewardNew.alpha -= Time.deltaTime * 2.0f;
				
				if (m_sprAttendRewardNew.alpha <= 0)
				{
					m_sprAttendRewardNew.alpha = 0;
					m_bAttendRewardNotifyBlink = true;
				}
			}
			else
			{
				m_sprAttendRewardNew.alpha += Time.deltaTime * 2.0f;
				
				if (m_sprAttendRewardNew.alpha >= 1.0f)
				{
					m_sprAttendRewardNew.alpha = 1.0f;
					m_bAttendRewardNotifyBlink = false;
				}
			}			
		}
		if( m_sprRadomBoxNotify_Title.enabled )
		{
			if (!m_bRandomBoxNotifyBlink)
			{
				m_sprRadomBoxNotify_Title.alpha -= Time.deltaTime * 2.0f;
				m_sprRadomBoxNotify_Sub.alpha -= Time.deltaTime * 2.0f;
				m_sprRadomBoxNotify_Button.alpha -= Time.deltaTime * 2.0f;
				
				if (m_sprRadomBoxNotify_Title.alpha <= 0)
				{
					m_sprRadomBoxNotify_Title.alpha = 0;
					m_sprRadomBoxNotify_Sub.alpha = 0;
					m_sprRadomBoxNotify_Button.alpha = 0;
					m_bRandomBoxNotifyBlink = true;
				}
			}
			else
			{
				m_sprRadomBoxNotify_Title.alpha += Time.deltaTime * 2.0f;
				m_sprRadomBoxNotify_Sub.alpha += Time.deltaTime * 2.0f;
				m_sprRadomBoxNotify_Button.alpha += Time.deltaTime * 2.0f;
				
				if (m_sprRadomBoxNotify_Title.alpha >= 1.0f)
				{
					m_sprRadomBoxNotify_Title.alpha = 1.0f;
					m_sprRadomBoxNotify_Sub.alpha = 1.0f;
					m_sprRadomBoxNotify_Button.alpha = 1.0f;
					m_bRandomBoxNotifyBlink = false;
				}
			}			
		}
	}
	
	void UpdateRecover()
	{
		UpdateStaminaRecover();
		
		//RandomBox Recover
		if (!m_bRandomBoxRecover)
		{
			TimeSpan RecoverTime = DateTime.Now - m_tRandomBoxTime;
			
			m_nRandomBoxRecoverTime = (int)RecoverTime.TotalSeconds;
			
			if (RecoverTime.TotalSeconds > Contents.REWARD_TIME_BOX)
			{
				m_nRandomBoxRecoverTime = Contents.REWARD_TIME_BOX;				
			}
			
			if (m_nRandomBoxRecoverTime >= Contents.REWARD_TIME_BOX)
			{
				m_ibRadomBox_AD.isEnabled = true;
				m_sprRadomBoxNotify_Title.enabled = true;
				m_sprRadomBoxNotify_Sub.enabled = true;
				m_sprRadomBoxNotify_Button.enabled = true;
				m_bRandomBoxRecover = true;

				m_lbRandomBox_Time.text = "Free";

			}
			else
			{
				m_strRandomBoxRecoverTime = "Next Watch " + (Contents.REWARD_TIME_BOX - m_nRandomBoxRecoverTime) / 60 + ":" + (Contents.REWARD_TIME_BOX - m_nRandomBoxRecoverTime) % 60;
				
				if (m_lbRandomBox_Time.enabled)
				{
					m_lbRandomBox_Time.text = m_strRandomBoxRecoverTime;
				}
			}
		}
		
		//AddCash Recover
		if (!m_bAddCashRecover)
		{
			TimeSpan RecoveryTime = DateTime.Now - m_tAddCashTime;
			
			m_nAddCashRecoverTime = (int)RecoveryTime.TotalSeconds;
			
			if (RecoveryTime.TotalSeconds > Contents.REWARD_TIME_CASH)
			{
				m_nAddCashRecoverTime = Contents.REWARD_TIME_CASH;				
			}
			
			if (m_nAddCashRecoverTime >= Contents.REWARD_TIME_CASH)
			{
				m_lbFreeCashCharge.enabled = true;
				m_lbAddCash_Time.enabled = false;
				m_bAddCashRecover = true;			
			}
			else if (m_lbAddCash_Time.enabled)
			{
				m_strAddCashRecoverTime = "Next Watch " + (Contents.REWARD_TIME_CASH - m_nAddCashRecoverTime) / 60 + ":" + (Contents.REWARD_TIME_CASH - m_nAddCashRecoverTime) % 60;
				
				m_lbAddCash_Time.text = m_strAddCashRecoverTime;
				
				m_fAddCashRecoverViewTime += Time.deltaTime;
				
				if (m_fAddCashRecoverViewTime > 3)
				{
					m_fAddCashRecoverViewTime = 0.0f;
					m_lbAddCash_Time.enabled = false;
				}
			}			
		}
		
		//AddGold Recover
		if (!m_bAddGoldRecover)
		{
			TimeSpan RecoveryTime = DateTime.Now - m_tAddGoldTime;
			
			m_nAddGoldRecoverTime = (int)RecoveryTime.TotalSeconds;
			
			if (RecoveryTime.TotalSeconds > Contents.REWARD_TIME_GOLD)
			{
				m_nAddGoldRecoverTime = Contents.REWARD_TIME_GOLD;
			}
			
			if (m_nAddGoldRecoverTime >= Contents.REWARD_TIME_GOLD)
			{
				m_lbFreeGoldCharge.enabled = true;
				m_lbAddGold_Time.enabled = false;
				m_bAddGoldRecover = true;				
			}
			else if (m_lbAddGold_Time.enabled)
			{
				m_strAddGoldRecoverTime = "Next Watch " + (Contents.REWARD_TIME_GOLD - m_nAddGoldRecoverTime) / 60 + ":" + (Contents.REWARD_TIME_GOLD - m_nAddGoldRecoverTime) % 60;
				
				m_lbAddGold_Time.text = m_strAddGoldRecoverTime;
				
				m_fAddGoldRecoverViewTime += Time.deltaTime;
				
				if (m_fAddGoldRecoverViewTime > 3)
				{
					m_fAddGoldRecoverViewTime = 0.0f;
					m_lbAddGold_Time.enabled = false;
				}
			}			
		}	
	}

	void UpdateStaminaRecover()
	{
		if (DataManager.Instance.GetAccount().GetStamina() > 0)
		{
			if (m_lbFreeStatminaCharge.enabled)
			{
				m_lbFreeStatminaCharge.enabled = false;
			}
		}
		
		// 회복 최대치..
		if (DataManager.Instance.GetAccount().GetStamina() >= DataManager.Instance.GetAccount().GetMaxStamina())
		{
			return;
		}
		
		

		TimeSpan RecoveryTime = DateTime.Now - m_tStaminaUsedTime;
		
		m_nStaminaRecoverTime = (int)RecoveryTime.TotalSeconds;

		if (m_nStaminaRecoverTime >= 3600) // 1 Hour
		{
			DataManager.Instance.GetAccount().AddStamina((int)RecoveryTime.TotalHours);
			m_tStaminaUsedTime = m_tStaminaUsedTime.AddHours((double)(int)RecoveryTime.TotalHours);
			DataManager.Instance.GetAccount().m_tStaminaUsedTime = m_tStaminaUsedTime;
			m_bRefreshAccountInfo = true;
			
			DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
			DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
		}
		else
		{
			m_strStaminaRecoverTime = "Next Recover " + (3600 - m_nStaminaRecoverTime) / 60 + ":" + (3600 - m_nStaminaRecoverTime) % 60;
			
			if (m_lbStaminaRecover.enabled)
			{
				m_lbStaminaRecover.text = m_strStaminaRecoverTime;	
			}
		}
		
		if (DataManager.Instance.GetAccount().GetStamina() <= 0)
		{
			if (!m_lbFreeStatminaCharge.enabled)
			{
				m_lbFreeStatminaCharge.enabled = true;
			}
		}
	}
	
	void UpdateMapPointer()
	{
		Vector3 vec = new Vector3(0.0f, 0.0f, 0.0f);
		Vector3 vecPlus = new Vector3(0.0f, 0.0f, 0.0f);
		
		m_fMapPointerPosCount += Time.deltaTime;
		
		if (m_fMapPointerPosCount > 1.0f)
		{
			m_fMapPointerPosCount = 0.0f;
		}
		else if (m_fMapPointerPosCount > 0.5f)
		{
			vecPlus = new Vector3(0.0f, 8.0f, 0.0f);
		}
		
		if (m_nStage <= 1)
		{
			vec = new Vector3( -450.0f, 20.0f, 0.0f );
		}
		else if (m_nStage <= 2)
		{
			vec = new Vector3(-460.0f, -180.0f, 0.0f);
		}
		else if( m_nStage <= 3 )
		{
			vec = new Vector3(-64.0f, -120.0f, 0.0f );
		}
		else if( m_nStage <= 4 )
		{
			vec = new Vector3(270.0f, -72.0f, 0.0f);
		}
		else if (m_nStage >= 1)
		{
			vec = new Vector3(400.0f, 120.0f, 0.0f);
		}
		
		m_sprMapPointer.transform.localPosition = vec + vecPlus;
	}
	
	void UpdateAccountInfo()
	{
		m_lbName.text = DataManager.Instance.GetPlayerData().GetName( m_nCharacterID );
		
		m_lbLevel.text = "Lv." + DataManager.Instance.GetAccount().GetPlayer().GetLevel().ToString();
		m_lbGold.text = GetThousandCommaText( DataManager.Instance.GetAccount().GetGold() );
		m_lbCash.text = GetThousandCommaText( DataManager.Instance.GetAccount().GetCash() + DataManager.Instance.GetAccount().GetFreeCash() );
		
		m_lbStamina.text = DataManager.Instance.GetAccount().GetStamina().ToString() + "/" + DataManager.Instance.GetAccount().GetMaxStamina().ToString();
	}
	
	#endregion [GUI - Update]
	
	
	
	#region [GUI - OnControll] ===================================================
	
	void SetLobbyStatus(LOBBY_STATUS eStatus)
	{
		m_eLobbyStatus = eStatus;
		
		// 메뉴 Off
		m_menuWorld.SetActive( false );	
		m_menuOverview.SetActive( false );	
		m_menuInventory.SetActive( false );	
		m_menuCharacter.SetActive( false );	
		m_menuStore.SetActive( false );
		
		// 버튼 활성화
		m_ibWorldBtn.isEnabled = true;
		m_ibOverviewBtn.isEnabled = true;
		m_ibInventoryBtn.isEnabled = true;
		m_ibCharacterBtn.isEnabled = true;
		m_ibStoreBtn.isEnabled = true;
		
		// 로비 캐릭터 초기 위치 설정
		m_objPlayer_01.transform.localPosition = m_vecLobbyCharDefaultPos;
		m_objPlayer_02.transform.localPosition = m_vecLobbyCharDefaultPos;
		m_objPlayer_03.transform.localPosition = m_vecLobbyCharDefaultPos;
		m_objPlayer_04.transform.localPosition = m_vecLobbyCharDefaultPos;
		
		// 로비 캐릭터 비활성화
		m_objPlayer_01.SetActive( false );
		m_objPlayer_02.SetActive( false );
		m_objPlayer_03.SetActive( false );
		m_objPlayer_04.SetActive( false );
		
		// 월드맵 배경 활성화
		m_sprWorldmapBG.enabled = true;
		
		// 하단 모드버튼 비활성
		m_objInfinite.SetActive( false );
		m_objInfinityMode.SetActive( false );
		m_obRankingMode.SetActive( false );
		
		switch( eStatus )
		{
		case LOBBY_STATUS.e_WORLDMAP :
			m_menuWorld.SetActive( true );
			m_ibWorldBtn.isEnabled = false;
			SetSelectWorld();
			// story
			m_objStoryMode.SetActive( true );
			m_ibStoryMode.isEnabled = false;
			// infinity
			m_ibInfinite.isEnabled = true;
			// ranking
			m_ibRanking.isEnabled = true;
			break;
		case LOBBY_STATUS.e_OVERVIEW :
			m_menuOverview.SetActive( true );
			m_ibOverviewBtn.isEnabled = false;
			m_objOverview.SetActive( true );
			m_objOverviewPopup.SetActive( false );

			switch(DataManager.Instance.GetAccount().m_nCharSelectSlot)
			{
			case 0:
				m_objPlayer_01.SetActive(true);
				break;
			case 1:
				m_objPlayer_02.SetActive(true);
				break;
			case 2:
				m_objPlayer_03.SetActive(true);
				break;
			case 3:
				m_objPlayer_04.SetActive(true);
				break;
			}
			break;
		case LOBBY_STATUS.e_INVENTORY :
			m_menuInventory.SetActive( true );
			m_ibInventoryBtn.isEnabled = false;
			m_objInvenItemEquipInfo.SetActive( true );
			m_objInvenItemList.SetActive( false );
			m_objInventoryWeaponInfoPopup.SetActive( false );
			m_objInventoryItemInfoPopup.SetActive( false );

			switch(DataManager.Instance.GetAccount().m_nCharSelectSlot)
			{
			case 0:
				m_objPlayer_01.SetActive(true);
				break;
			case 1:
				m_objPlayer_02.SetActive(true);
				break;
			case 2:
				m_objPlayer_03.SetActive(true);
				break;
			case 3:
				m_objPlayer_04.SetActive(true);
				break;
			}
			break;
		case LOBBY_STATUS.e_CHARACTER :
			m_menuCharacter.SetActive( true );
			m_ibCharacterBtn.isEnabled = false;
			m_objCharacterMenu.SetActive( true );
			m_objCharacterPopupInfo.SetActive( false );

			m_objPlayer_01.transform.localPosition = m_vecLobbyCharPos01;
			m_objPlayer_02.transform.localPosition = m_vecLobbyCharPos02;
			m_objPlayer_03.transform.localPosition = m_vecLobbyCharPos03;
			m_objPlayer_04.transform.localPosition = m_vecLobbyCharPos04;

			m_objPlayer_01.SetActive( true );
			m_objPlayer_02.SetActive( true );
			m_objPlayer_03.SetActive( true );
			m_objPlayer_04.SetActive( true );

			SetSelectCharacter( DataManager.Instance.GetAccount().m_nCharSelectSlot );
			break;
		case LOBBY_STATUS.e_STORE :
			m_menuStore.SetActive( true );
			m_ibStoreBtn.isEnabled = false;
			m_objStoreTabRandomBox.SetActive( true );
			m_objStoreTabBuyGold.SetActive( false );
			m_objStoreTabBuyCash.SetActive( false );
			
			m_ibRandomBoxTab.isEnabled = false;
			m_ibBuyGoldTab.isEnabled = true;
			m_ibBuyCashTab.isEnabled = true;
			break;
		}
	}
	
	void SetPicture(int nSelect)
	{
		if (nSelect == 0)
		{
			m_sprPicture.spriteName = "ui_face_02";
		}
		else if (nSelect == 1)
		{
			m_sprPicture.spriteName = "ui_face_03";
		}
		else if (nSelect == 2)
		{
			m_sprPicture.spriteName = "ui_face_01";
		}
		else if (nSelect == 3)
		{
			m_sprPicture.spriteName = "ui_face_00";
		}
	}

	public void OnPressModeSelect(GameObject Button)
	{		
		if (Button.name == "ib_StoryMode")
		{
			m_objStoryMode.SetActive( true );
			m_objInfinite.SetActive( false );
			m_objInfinityMode.SetActive( false );
			m_obRankingMode.SetActive( false );
			m_sprWorldmapBG.enabled = true;
			m_ibStoryMode.isEnabled = false;
			m_ibInfinite.isEnabled = true;
			m_ibRanking.isEnabled = true;
			DataManager.Instance.m_nGameMode = GameMode.STORY;
		}
		else if (Button.name == "ib_InfiniteMode")
		{
			m_objStoryMode.SetActive( false );
			m_objInfinite.SetActive( true );
			m_objInfinityMode.SetActive( true );
			m_obRankingMode.SetActive( false );
			m_sprWorldmapBG.enabled = false;
			m_ibStoryMode.isEnabled = true;
			m_ibInfinite.isEnabled = false;
			m_ibRanking.isEnabled = true;
			DataManager.Instance.m_nGameMode = GameMode.UNLIMIT;
			
			m_lbRankName.text = DataManager.Instance.GetAccount().GetName();
			
			m_tgItemDrop.value = DataManager.Instance.GetAccount().m_bADItemDrop2X;
			m_tgItemDropInfinity.value = DataManager.Instance.GetAccount().m_bADItemDrop2X;
			
			if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
			{
				m_lbItemDropInfinity.text = DataManager.Instance.GetTextData().GetComment_kr( 1035 );

				m_lbRankButtonText.text = DataManager.Instance.GetTextData().GetComment_kr( 1507 );
			}
			else
			{
				m_lbItemDropInfinity.text = DataManager.Instance.GetTextData().GetComment( 1035 );
				m_lbRankButtonText.text = DataManager.Instance.GetTextData().GetComment( 1507 );
			}
		}
		else if (Button.name == "ib_Rank")
		{
			m_objStoryMode.SetActive( false );
			m_objInfinite.SetActive( true );
			m_objInfinityMode.SetActive( false );
			m_obRankingMode.SetActive( true );
			m_sprWorldmapBG.enabled = false;
			m_ibStoryMode.isEnabled = true;
			m_ibInfinite.isEnabled = true;
			m_ibRanking.isEnabled = false;
			DataManager.Instance.m_nGameMode = GameMode.RANK;
			
			int nRankType = (int)DataManager.Instance.m_eRankType;
			if (m_objRankListGrid.GetComponent<RankUserAddList>().GetListCount() > 0)
			{
				m_objRankListGrid.GetComponent<RankUserAddList>().RemoveAllList();
			}
			if (DataManager.Instance.m_RankList[nRankType,0].strRankName == null || DataManager.Instance.m_RankList[nRankType,0].strRankName == string.Empty)
			{
				// send rank data
				// updateRank
				string id = DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier;
				string name = DataManager.Instance.GetAccount().GetName();
				int level = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
				int type = DataManager.Instance.GetAccount().m_nCharSelectSlot;
				int score = DataManager.Instance.GetAccount().m_nScore;
				int kill = DataManager.Instance.GetAccount().m_nKills;
				int time = DataManager.Instance.GetAccount().m_nTime;
				PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateRank.php?id=" + id + "&name=" + Uri.EscapeDataString(name ?? string.Empty) + "&level=" + level.ToString() + "&type=" + type.ToString() + "&score=" + score.ToString() + "&kill=" + kill.ToString() + "&time=" + time.ToString(), false);
				m_objLoading.SetActive(true);
			}
			else
			{
				m_objRankListGrid.GetComponent<RankUserAddList>().SetRankUserList();
			}
		}
	}

	public void OnPressRankListButton(GameObject pButton = null)
	{
		if (pButton.name == "ib_RankKillTab")
		{
			DataManager.Instance.m_eRankType = RANK_TYPE.e_KILL;
		}
		else if (pButton.name == "ib_RankTimeTab")
		{
			DataManager.Instance.m_eRankType = RANK_TYPE.e_TIME;
		}
		else
		{
			DataManager.Instance.m_eRankType = RANK_TYPE.e_SCORE;
		}
		int nRankType = (int)DataManager.Instance.m_eRankType;
		if (m_objRankListGrid.GetComponent<RankUserAddList>().GetListCount() > 0)
		{
			m_objRankListGrid.GetComponent<RankUserAddList>().RemoveAllList();
		}
		if (DataManager.Instance.m_RankList[nRankType,0].strRankName == null || DataManager.Instance.m_RankList[nRankType, 0].strRankName == string.Empty)
		{
			// send rank data
			// updateRank
			string id = DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier;
			string name = DataManager.Instance.GetAccount().GetName();
			int level = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
			int type = DataManager.Instance.GetAccount().m_nCharSelectSlot;
			int score = DataManager.Instance.GetAccount().m_nScore;
			int kill = DataManager.Instance.GetAccount().m_nKills;
			int time = DataManager.Instance.GetAccount().m_nTime;
			PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateRank.php?id=" + id + "&name=" + Uri.EscapeDataString(name ?? string.Empty) + "&level=" + level.ToString() + "&type=" + type.ToString() + "&score=" + score.ToString() + "&kill=" + kill.ToString() + "&time=" + time.ToString(), false);
			m_objLoading.SetActive(true);
		}
		else
		{
			m_objRankListGrid.GetComponent<RankUserAddList>().SetRankUserList();
		}
	}

	public void OnPressNameChangePopup()
	{
		m_objRankRegistration.SetActive(true);
		if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
		{ 
			m_lbRankNameMessage.text = DataManager.Instance.GetTextData().GetComment_kr( 2002 );
		}
		else
		{
			m_lbRankNameMessage.text = DataManager.Instance.GetTextData().GetComment( 2002 );
		}
	}

	public void OnPressNameRegButton()
	{
		m_strRankName = m_ipRankNameReg.value;

		m_objRankRegistration.SetActive(false);
		// SEND SERVER DATA
		{
			m_objLoading.SetActive(true);
			PHP.Instance.SendPacket("http://game-server.example/l4dfps/updateName.php?id=" + DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier + "&name=" + Uri.EscapeDataString(m_strRankName ?? string.Empty), false);
		}
	}

	void SetSelectWorld()
	{
		// 월드 잠김 상태 표시
		m_nStage = DataManager.Instance.GetAccount().m_nDay / 5 + 1;
		
		if (m_nStage > 5)
		{
			m_nStage = 5;
		}
		
		// 잠김상태로 설정
		for (int i = 0; i < 5; i++)
		{
			m_ibStage[i].isEnabled = false;
			m_lbStageName[i].enabled = false;
		}
		
		// 단계 잠김 설정 해제
		for (int i = 0; i < m_nStage; i++)
		{
			m_ibStage[i].isEnabled = true;
			m_lbStageName[i].enabled = true;
		}
		
		if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
		{
			m_lbStageName[0].text = DataManager.Instance.GetTextData().GetComment_kr( 1101 );
			m_lbStageName[1].text = DataManager.Instance.GetTextData().GetComment_kr( 1102 );
			m_lbStageName[2].text = DataManager.Instance.GetTextData().GetComment_kr( 1103 );
			m_lbStageName[3].text = DataManager.Instance.GetTextData().GetComment_kr( 1104 );
			m_lbStageName[4].text = DataManager.Instance.GetTextData().GetComment_kr( 1105 );
			m_lbStoryMode.text = DataManager.Instance.GetTextData().GetComment_kr( 1196 );
			m_lbInfinityMode.text = DataManager.Instance.GetTextData().GetComment_kr( 1197 );
			m_lbInfinityStart.text = DataManager.Instance.GetTextData().GetComment_kr( 1195 );
			m_lbRanking.text = DataManager.Instance.GetTextData().GetComment_kr( 1198 );
		}
		else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
		{
			m_lbStageName[0].text = DataManager.Instance.GetTextData().GetComment( 1101 );
			m_lbStageName[1].text = DataManager.Instance.GetTextData().GetComment( 1102 );
			m_lbStageName[2].text = DataManager.Instance.GetTextData().GetComment( 1103 );
			m_lbStageName[3].text = DataManager.Instance.GetTextData().GetComment( 1104 );
			m_lbStageName[4].text = DataManager.Instance.GetTextData().GetComment( 1105 );
			m_lbStoryMode.text = DataManager.Instance.GetTextData().GetComment( 1196 );
			m_lbInfinityMode.text = DataManager.Instance.GetTextData().GetComment( 1197 );
			m_lbInfinityStart.text = DataManager.Instance.GetTextData().GetComment( 1195 );
			m_lbRanking.text = DataManager.Instance.GetTextData().GetComment( 1198 );
		}
		
		Vector3 vec = new Vector3( 0.0f, 0.0f, 0.0f );
		
		if( m_nStage <= 1 )
		{
			vec = new Vector3( -450.0f, 20.0f, 0.0f );
		}
		else if( m_nStage <= 2 )
		{
			vec = new Vector3( -460.0f, -180.0f, 0.0f );
		}
		else if( m_nStage <= 3 )
		{
			vec = new Vector3( -64.0f, -120.0f, 0.0f );
		}
		else if( m_nStage <= 4 )
		{
			vec = new Vector3( 270.0f, -72.0f, 0.0f );
		}
		else if( m_nStage >= 5 )
		{
			vec = new Vector3( 400.0f, 120.0f, 0.0f );
		}
		
		m_sprMapPointer.transform.localPosition = vec;
	}
	
	void SetSelectCharacter(int nSelect)
	{
		DataManager.Instance.GetAccount().m_nCharSelectSlot = nSelect;
		m_nCharacterID = DataManager.Instance.GetAccount().m_nCharSelectSlot + 1001;
		
		SetPicture( nSelect );
		
		m_sprSelectedChar01.enabled = false;
		m_sprSelectedChar02.enabled = false;
		m_sprSelectedChar03.enabled = false;
		m_sprSelectedChar04.enabled = false;
		
		if( nSelect == 0 )
		{
			m_sprSelectedChar01.enabled = true;
		}
		else if( nSelect == 1 )
		{
			m_sprSelectedChar02.enabled = true;
		}
		else if( nSelect == 2 )
		{
			m_sprSelectedChar03.enabled = true;
		}
		else if( nSelect == 3 )
		{
			m_sprSelectedChar04.enabled = true;
		}
		
		m_bRefreshAccountInfo = true;
		
		DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
		DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
	}
	
	public void OnPressWorldButton()
	{
		if (m_eLobbyStatus != LOBBY_STATUS.e_WORLDMAP)
		{	
			SetLobbyStatus(LOBBY_STATUS.e_WORLDMAP);	
		}
	}
	
	public void OnPressOverviewButton()
	{
		if (m_eLobbyStatus != LOBBY_STATUS.e_OVERVIEW)
		{
			SetLobbyStatus(LOBBY_STATUS.e_OVERVIEW);
			
			RefreshOverviewEquipInfo();
		}
	}
	
	public void OnPressInventoryButton()
	{	
		if (m_eLobbyStatus != LOBBY_STATUS.e_INVENTORY)
		{
			SetLobbyStatus(LOBBY_STATUS.e_INVENTORY);
			
			RefreshIventroyEquipedWeaponInfo();
			RefreshIventroyEquipedItemInfo();
		}
	}
	
	public void OnPressCharacterButton()
	{
		if (m_eLobbyStatus != LOBBY_STATUS.e_CHARACTER)
		{
			SetLobbyStatus(LOBBY_STATUS.e_CHARACTER);
		}
	}
	
	public void OnPressStoreButton()
	{
		if (m_eLobbyStatus != LOBBY_STATUS.e_STORE)
		{
			SetLobbyStatus(LOBBY_STATUS.e_STORE);
		}
	}
	
	#endregion [GUI - OnControll]
	
}
