using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A day and an endless run from the lobby, through the Player's scenes and prefabs, and the rules they rest on.</summary>
public class DayTests : GameTest
{
	public DayTests()
	{
		DataManager.Instance.m_nGameMode = 0;
		DataManager.Instance.m_bNight = false;
		UnityEngine.Random.InitState(8);
	}

	static GameControl Control { get { return GameObject.Find("Main Camera").GetComponent<GameControl>(); } }
	static GameObject PlayerObject { get { return GameObject.FindGameObjectWithTag("Player"); } }

	/// <summary>The lobby, a stage's day button, start: the ad, Loading, then the day.</summary>
	static void StartDay(string strStage = "OnPressStage01Button", string strDay = "ib_Day01")
	{
		Boot.Start("Lobby");
		Host.Frame();
		Commands.Execute("press " + strStage);
		Commands.Execute("press OnPressDayButton " + strDay);
		Commands.Execute("press OnPressStartButton");
		Commands.Execute("wait 3");
	}

	/// <summary>Turns the player with the touchpad (5 frames of drag) by fAngle degrees, clockwise.</summary>
	static void Turn(float fAngle)
	{
		while (fAngle > 180f) fAngle -= 360f;
		while (fAngle < -180f) fAngle += 360f;
		float fRate = 0.5f + DataManager.Instance.GetAccount().m_fControlSensitive * 2.0f;
		Commands.Execute("axis Touchpad " + (fAngle / (60f * fRate)).ToString(CultureInfo.InvariantCulture) + " 0 0.2");
	}

	static float Heading(Vector3 vec)
	{
		return (float)(Math.Atan2(vec.x, vec.z) * 180.0 / Math.PI);
	}

	/// <summary>As a player watching the screen: turns to the nearest living zombie if one is within fRange; false when none.</summary>
	static bool Aim(float fRange)
	{
		Vector3 vecPlayer = PlayerObject.transform.position;
		GameObject zombie = GameObject.FindGameObjectsWithTag("Enemy").Where(z => !z.GetComponent<ZombieManager>().IsDead())
			.OrderBy(z => (z.transform.position - vecPlayer).magnitude).FirstOrDefault();
		if (zombie == null || (zombie.transform.position - vecPlayer).magnitude > fRange)
			return false;
		Turn(Heading(zombie.transform.position - vecPlayer) - Heading(PlayerObject.transform.forward));
		return true;
	}

	/// <summary>Fires for a second at the nearest zombie within 20, else waits a second.</summary>
	static void Shoot()
	{
		if (!Aim(20f))
		{
			Commands.Execute("wait 1");
			return;
		}
		Commands.Execute("press OnButtonFirePress");
		Commands.Execute("wait 1");
		Commands.Execute("press OnButtonFireRelease");
	}

	/// <summary>Shoots until nKills zombies are dead, and with bClear none is left standing (90 s at most).</summary>
	static void Fight(int nKills, bool bClear = false)
	{
		for (int i = 0; i < 90 && (DataManager.Instance.m_nKillZombie < nKills || (bClear && Aim(100f))); i++)
			Shoot();
	}

	/// <summary>Turns to the exit and walks into it; the result opens 2 s later.</summary>
	static void WalkToExit()
	{
		Turn(-Heading(PlayerObject.transform.forward));
		Commands.Execute("key W 8");
		Commands.Execute("wait 3");
	}

	[Fact]
	public void ADayIsFoughtToTheExitAndPaidInTheLobby()
	{
		StartDay();
		Assert.Equal("Day01", Host.SceneName);
		GameControl control = Control;
		Vector3 vecStart = GameObject.FindGameObjectWithTag("Start").transform.position;
		Assert.Equal(new[] { vecStart.x, vecStart.z }, new[] { PlayerObject.transform.position.x, PlayerObject.transform.position.z });
		Assert.Equal("Gun_1951", control.m_sprGunPic.spriteName);
		Assert.Equal("30/30", control.m_lbBullet.text);

		// Keys walk, the touchpad turns.
		Commands.Execute("key W 0.5");
		Assert.True(PlayerObject.transform.position.z > 1f);
		Assert.True(control.m_sldEnduranceBar.value < 1f);

		Fight(2);
		Assert.Equal(2, DataManager.Instance.m_nKillZombie);
		int nGold = DataManager.Instance.m_nGold;
		Assert.True(DataManager.Instance.m_nScore > 0 && DataManager.Instance.m_nExp > 0 && nGold > 0);

		// Back to the exit, then the result.
		WalkToExit();
		Assert.True(control.m_objResultPopup.activeSelf);
		Assert.Equal("Zombies Kills : 2", control.m_lbZombieKill.text);
		Assert.Equal(nGold.ToString(), control.m_lbResultGoldReward.text);

		// A second touch lands on the lobby: the day is paid once.
		Commands.Execute("press OnPressResultPopup");
		Commands.Execute("press OnPressResultPopup");
		Commands.Execute("wait 1");
		Assert.Equal("Lobby", Host.SceneName);
		Account saved = Saved();
		Assert.Equal(nGold, saved.GetGold());
		Assert.Equal(1, saved.m_nDay);
	}

	[Fact]
	public void PauseStopsTheDayAndTheNextDayRatesOnlyItsOwnKills()
	{
		// Zombies come while the player idles; pause freezes the clock until resumed, back to the
		// lobby pays nothing.
		StartDay();
		Commands.Execute("wait 20");
		Assert.True(GameObject.FindGameObjectsWithTag("Enemy").Length >= 2);
		Commands.Execute("press OnPressPauseMenu");
		string strTime = Control.m_lbPlayTimerSec.text;
		Commands.Execute("wait 2");
		Assert.Equal(strTime, Control.m_lbPlayTimerSec.text);
		Assert.True(Control.m_lbResume.gameObject.activeInHierarchy);
		Commands.Execute("press OnPressResume");
		Commands.Execute("wait 1.5");
		Assert.NotEqual(strTime, Control.m_lbPlayTimerSec.text);
		Assert.False(Control.m_lbResume.gameObject.activeInHierarchy);
		Commands.Execute("press OnPressPauseMenu");
		Commands.Execute("press OnpressBackToLobby");
		Commands.Execute("press OnPressMessageBoxButton ib_Yes");
		Commands.Execute("wait 1");
		Assert.Equal("Lobby", Host.SceneName);
		Assert.Equal(0, DataManager.Instance.GetAccount().GetGold());

		// The next day: every zombie that came is killed, the result checks the kill rate.
		StartDay();
		Fight(1, true);
		WalkToExit();
		Assert.True(Control.m_sprResultCheck4.enabled);
	}

	[Fact]
	public void ClearingDay25PaysSavesAndOpensTheEnding()
	{
		DataManager.Instance.GetAccount().m_nDay = 24;
		StartDay("OnPressStage05Button", "ib_Day05");
		Assert.Equal("Day25", Host.SceneName);

		WalkToExit();
		Assert.Equal("Ending_Airport", Host.SceneName);
		Account saved = Saved();
		Assert.Equal(25, saved.m_nDay);
	}

	[Fact]
	public void ReplayingTheLastClearedDayOpensNothingNew()
	{
		// Day01 cleared; played again, the result keeps the count at 1: Day03 stays locked.
		DataManager.Instance.GetAccount().m_nDay = 1;
		StartDay();
		WalkToExit();
		Commands.Execute("press OnPressResultPopup");
		Commands.Execute("wait 1");
		Commands.Execute("press OnPressStage01Button");
		Commands.Execute("press OnPressDayButton ib_Day03");
		Assert.Contains("button ib_Day03 is disabled", m_listOutput);
		Assert.Equal(1, Saved().m_nDay);

		// Day25 cleared (saved, as the lobby reads the save); played again, the ending keeps the count at 25.
		DataManager.Instance.GetAccount().m_nDay = 25;
		Save(DataManager.Instance.GetAccount());
		StartDay("OnPressStage05Button", "ib_Day05");
		WalkToExit();
		Assert.Equal("Ending_Airport", Host.SceneName);
		Assert.Equal(25, Saved().m_nDay);
	}

	[Fact]
	public void ZombiesThatComeToAnIdlePlayerInEndlessModeHaveFullHP()
	{
		Boot.Start("Lobby");
		Commands.Execute("press OnPressModeSelect ib_InfiniteMode");
		Commands.Execute("press OnPressInfinityStart");
		Commands.Execute("wait 18");
		float[] values = Host.Objects.Where(o => o.name == "NGUI_Slider_HP_Bar(Clone)").Select(o => o.GetComponent<UISlider>().value).ToArray();
		Assert.NotEmpty(values);
		Assert.All(values, f => Assert.Equal(1f, f));
	}

	[Fact]
	public void AnEndlessRunBecomesTheBestForTheRanking()
	{
		Boot.Start("Lobby");
		Host.Frame();
		Commands.Execute("press OnPressModeSelect ib_InfiniteMode");
		Commands.Execute("press OnPressInfinityStart");
		Commands.Execute("wait 3");
		Assert.Equal("Infinity", Host.SceneName);

		// Zombies keep coming until the player is eaten; the clock counts up.
		Fight(2);
		for (int i = 0; i < 120 && !PlayerObject.GetComponent<PlayerControl>().IsDead(); i++)
			Commands.Execute("wait 1");
		Assert.True(PlayerObject.GetComponent<PlayerControl>().IsDead());
		int nScore = DataManager.Instance.m_nScore, nKills = DataManager.Instance.m_nKillZombie;
		int nTime = int.Parse(Control.m_lbPlayTimerMin.text) * 60 + int.Parse(Control.m_lbPlayTimerSec.text);
		Assert.True(nKills >= 2 && nTime > 20);
		Commands.Execute("wait 3");
		Assert.True(Control.m_objResultPopup.activeSelf);

		Commands.Execute("press OnPressResultPopup");
		Commands.Execute("wait 1");
		Account account = DataManager.Instance.GetAccount();
		Assert.Equal(new[] { nScore, nKills, nTime }, new[] { account.m_nScore, account.m_nKills, account.m_nTime });

		// The ranking sends the best and lists it.
		Commands.Execute("press OnPressModeSelect ib_Rank");
		Commands.Execute("wait 1");
		GameServer.Account server = GameServer.Accounts[SystemInfo.deviceUniqueIdentifier];
		Assert.Equal(new[] { nScore, nKills, nTime }, new[] { server.m_nScore, server.m_nKill, server.m_nTime });
		Commands.Execute("screen");
		Assert.Contains("  m_objRankOnPlayer/Score: " + nScore, m_listOutput);
	}

	[Fact]
	public void AShotDealsTheWeaponDamageWithinItsRangeAndDoubleOnACritical()
	{
		StartDay();
		List<int> listDamage = new List<int>();
		Commands.Execute("press OnButtonFirePress");
		for (int i = 0; i < 900 && listDamage.Count < 100; i++)
		{
			int nShots = DataManager.Instance.m_nFireCount;
			Host.Frame();
			if (DataManager.Instance.m_nFireCount > nShots)
				listDamage.Add(DataManager.Instance.GetAccount().GetPlayer().GetAttack());
		}

		// Agent Rifle: damage 22, range 15 %, critical 5 %; the first character deals 5 % more with
		// it and shots deal 90 %: (int)20.79 = 20, so 17..22, or 34..45 on a critical.
		Assert.Equal(100, listDamage.Count);
		Assert.All(listDamage, n => Assert.True((n >= 17 && n <= 22) || (n >= 34 && n <= 45), n.ToString()));
		int nCriticals = listDamage.Count(n => n >= 34);
		Assert.InRange(nCriticals, 1, 15);
		Assert.Contains(17, listDamage);
		Assert.Contains(22, listDamage);
	}

	[Fact]
	public void ReloadFillsTheMagazineFromTheLeftBulletsAndEachWeaponKeepsItsOwn()
	{
		// An equipped magazine pouch (one of two) adds a magazine to each weapon for the day.
		DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[0] = new EquipedItems { nID = 1201, nStack = 2 };
		StartDay();
		GameControl control = Control;
		Assert.Equal("B:150", control.m_lbMagazine.text);
		Assert.Equal(1, DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[0].nStack);

		Commands.Execute("press OnButtonFirePress");
		Commands.Execute("wait 0.5");
		Commands.Execute("press OnButtonFireRelease");
		Commands.Execute("wait 0.2");
		int nFired = 30 - int.Parse(control.m_lbBullet.text.Split('/')[0]);
		Assert.True(nFired > 0);
		Commands.Execute("press OnButtonReloadWeapon");
		Commands.Execute("wait 2.5");
		Assert.Equal("30/30", control.m_lbBullet.text);
		Assert.Equal("B:" + (150 - nFired), control.m_lbMagazine.text);

		// The pistol has its own bullets; the rifle's are kept.
		Commands.Execute("press OnButtonChangeWeapon");
		Commands.Execute("wait 0.2");
		Assert.Equal("Gun_1901", control.m_sprGunPic.spriteName);
		Assert.Equal("12/12", control.m_lbBullet.text);
		Assert.Equal("B:60", control.m_lbMagazine.text);
		Commands.Execute("press OnButtonChangeWeapon");

		// An emptied magazine reloads by itself.
		Commands.Execute("press OnButtonFirePress");
		Commands.Execute("wait 4.5");
		Commands.Execute("press OnButtonFireRelease");
		Commands.Execute("wait 2.5");
		Assert.Equal("30/30", control.m_lbBullet.text);
		Assert.Equal("B:" + (120 - nFired), control.m_lbMagazine.text);
	}

	[Fact]
	public void HitsInARowMakeACombo()
	{
		StartDay();
		GameControl control = Control;
		while (!Aim(12f))
			Commands.Execute("wait 0.5");
		Commands.Execute("press OnButtonFirePress");
		for (int i = 0; i < 300 && DataManager.Instance.m_nCombo < 2; i++)
		{
			if (i % 15 == 14)
				Aim(20f);
			Host.Frame();
		}

		// Hits less than 1.5 s apart chain up, and the next frame shows the chain from two on.
		int nCombo = DataManager.Instance.m_nCombo;
		Host.Frame();
		Assert.True(nCombo >= 2);
		Assert.True(control.m_sprComboText.enabled);
		Assert.Equal("text_combo_" + nCombo % 10, control.m_sprComboCount1.spriteName);

		// 1.5 s without a hit ends it; the longest is kept for the result.
		Commands.Execute("press OnButtonFireRelease");
		Commands.Execute("wait 3.5");
		Assert.False(control.m_sprComboText.enabled);
		Assert.Equal(0, DataManager.Instance.m_nCombo);
		Assert.True(DataManager.Instance.m_nMaxCombo >= nCombo);
	}

	[Fact]
	public void TheResultsExpLevelsUpAndIsSaved()
	{
		// 300 exp ends level 1.
		DataManager.Instance.GetAccount().GetPlayer().SetExp(290);
		StartDay();
		Fight(1);
		int nExp = DataManager.Instance.m_nExp;
		Assert.True(nExp >= 10);
		WalkToExit();
		Assert.Equal(nExp.ToString(), Control.m_lbResultExpReward.text);
		Assert.Equal("Lv.2", Control.m_lbResultLv.text);

		Commands.Execute("press OnPressResultPopup");
		Commands.Execute("wait 1");
		Assert.Equal("Lv.2", GameObject.Find("UI Root").GetComponent<LobbyScene>().m_lbLevel.text);
		Player saved = Saved().GetPlayer();
		Assert.Equal(2, saved.GetLevel());
		Assert.Equal(290 + nExp, saved.GetExp());
	}

	[Fact]
	public void ItemSlotsHealAndThrowAGrenadeThatBlowsUpTheZombiesItLures()
	{
		// Pills and a grenade equipped in the lobby fill the first two slots.
		DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[0] = new EquipedItems { nID = 1302, nStack = 1 };
		DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[1] = new EquipedItems { nID = 1501, nStack = 1 };
		StartDay();
		PlayerControl player = PlayerObject.GetComponent<PlayerControl>();
		for (int i = 0; i < 60 && player.GetHP() > 0.6f; i++)
			Commands.Execute("wait 1");

		// Pills give back 20 % of the HP.
		float fHP = player.GetCurrentHP();
		Commands.Execute("press OnPressItemSlot ib_ItemSlot01Button");
		Assert.Equal(Math.Min(player.GetMaxHP(), fHP + player.GetMaxHP() * 0.2f), player.GetCurrentHP());
		Assert.False(Control.m_sprItemSlotIcon[0].enabled);

		// The zombies at the player run to the grenade and are caught in its blast.
		Commands.Execute("press OnPressItemSlot ib_ItemSlot02Button");
		Commands.Execute("wait 6");
		Assert.Contains("BombExplosion(Clone)", Host.Objects.Select(o => o.name));
		Assert.True(DataManager.Instance.m_nKillZombie >= 1);
		Assert.Equal(0, DataManager.Instance.m_nFireCount);
	}
}
