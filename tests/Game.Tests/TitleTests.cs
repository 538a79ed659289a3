using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The title through the Player's tables: login sent and answered, first save written, start reaches the lobby.</summary>
public class TitleTests : GameTest
{
	// No new account: the title starts from the one already in place.
	public TitleTests() : base(bNewAccount: false) { }

	[Fact]
	public void TitleLogsInSavesAndStartsTheLobby()
	{
		string strSave = Path.Combine(m_strSaveDir, "l4dfps.bin");
		Assert.False(File.Exists(strSave));

		Boot.Start("Title");
		Assert.Equal("Title", Host.SceneName);

		// Pressing before the 3 s touch delay does nothing.
		Commands.Execute("wait 1");
		Commands.Execute("press OnStartButton");
		Commands.Execute("wait 3");
		Assert.Equal("Title", Host.SceneName);

		// First launch: the save is written, the login goes out and the server stand-in answers OK.
		Assert.True(File.Exists(strSave));
		string strDevice = SystemInfo.deviceUniqueIdentifier;
		Assert.Contains(m_listOutput, s => s.StartsWith("http://game-server.example/l4dfps/loginAccount.php?id=" + strDevice + "&ver=1.0.0"));
		Assert.Contains(m_listOutput, s => s.StartsWith("WWW Ok!"));
		Assert.True(GameServer.Accounts.ContainsKey(strDevice));

		Commands.Execute("press OnStartButton");
		Commands.Execute("wait 2");
		Assert.Equal("Lobby", Host.SceneName);
		Assert.NotNull(GameObject.Find("UI Root").GetComponent<LobbyScene>());

		Commands.Execute("screen");
		Assert.Contains(m_listOutput, s => s.StartsWith("  m_lbGold: "));

		// The title's sound manager went with its scene; collected, it leaves the lobby's in place.
		SoundManager manager = SoundManager.Instance;
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Assert.Same(manager, SoundManager.Instance);
	}

	[Fact]
	public void FirstLaunchSavesTheLanguagesLocationAndTouchToStartBlinksAfter3s()
	{
		SystemLanguage eLanguage = Host.Language;
		Host.Language = SystemLanguage.Korean;
		try
		{
			Boot.Start("Title");
			UILabel touch = GameObject.Find("m_lbTouchtoStart").GetComponent<UILabel>();
			Commands.Execute("wait 3");
			Assert.False(touch.enabled);
			Commands.Execute("wait 0.7");
			Assert.True(touch.enabled);
			Commands.Execute("wait 0.5");
			Assert.False(touch.enabled);

			Assert.Equal("kr", Saved().GetLocation());
		}
		finally
		{
			Host.Language = eLanguage;
		}
	}

	[Theory]
	[InlineData(false, "VersionUpdate")]
	[InlineData(true, "blocked")]
	public void LoginAnsweredOldVersionOrBlockedOpensItsScene(bool bBlocked, string strScene)
	{
		string strDevice = SystemInfo.deviceUniqueIdentifier, strVersion = GameServer.CurrentVersion;
		if (bBlocked)
			GameServer.BlockedIds.Add(strDevice);
		else
			GameServer.CurrentVersion = "1.0.1";
		try
		{
			Boot.Start("Title");
			Commands.Execute("wait 1");
			Assert.Contains(bBlocked ? "WWW Ok!: 0|1000" : "WWW Ok!: 0|999", m_listOutput);
			Assert.Equal(strScene, Host.SceneName);
		}
		finally
		{
			GameServer.BlockedIds.Remove(strDevice);
			GameServer.CurrentVersion = strVersion;
		}
	}
}
