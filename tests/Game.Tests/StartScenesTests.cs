/*
 * Drives the version-update, blocked, warning and loading scenes through Boot.Start and text
 * commands. Each test starts a scene, advances time with "wait", calls handlers by name with
 * "press", and reads the results from m_listOutput, the GameServer tables, the saved account and
 * Host.SceneName. The device's blocked entry and DataManager's mode and day are shared state, so
 * Dispose restores them after each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scenes around the title through the Player's tables: version update, blocked, warning, loading.</summary>
public class StartScenesTests : GameTest
{
	/// <summary>
	/// Read once per test: the blocked and warning scenes show it after "CODE : ", and server
	/// records are keyed by it.
	/// </summary>
	readonly string m_strDevice = SystemInfo.deviceUniqueIdentifier;

	public override void Dispose()
	{
		base.Dispose();
		GameServer.BlockedIds.Remove(m_strDevice);
		// Restores mode 0 and day 1, which the loading theory overwrites.
		DataManager.Instance.m_nGameMode = 0;
		DataManager.Instance.m_nDay = 1;
	}

	[Fact]
	public void VersionUpdateAsksForTheUrlAndOpensTheStore()
	{
		Boot.Start("VersionUpdate");
		Commands.Execute("wait 0.5");
		Assert.Contains("WWW Ok!: 0|store.example/l4dfps", m_listOutput);

		Commands.Execute("press OnUpdateButton");
		Assert.Contains(m_listOutput, s => s.StartsWith("open url: https://play.google.com/store/apps/details?id="));
	}

	[Fact]
	public void BlockedRepairEnablesConfirmAndConfirmReturnsToTheTitle()
	{
		GameServer.BlockedIds.Add(m_strDevice);
		Boot.Start("blocked");
		Commands.Execute("wait 0.5");
		Blocked blocked = GameObject.Find("UI Root").GetComponent<Blocked>();
		Assert.Equal("CODE : " + m_strDevice, blocked.m_lbCode.text);
		Assert.False(blocked.m_ibConfirm.isEnabled);

		// Confirm is disabled until the repair request is answered; then Repair is.
		Commands.Execute("press OnPressConfirm");
		// Pressing a disabled button only logs this line; the handler does not run.
		Assert.Contains("button m_ibConfirm is disabled", m_listOutput);

		Commands.Execute("press OnPressRepair");
		Commands.Execute("wait 0.5");
		Assert.True(blocked.m_ibConfirm.isEnabled);
		// A second Repair press is refused, so the repair request goes out once.
		Commands.Execute("press OnPressRepair");
		Assert.Contains("button m_ibRepair is disabled", m_listOutput);

		Commands.Execute("press OnPressConfirm");
		Commands.Execute("wait 0.5");
		// Confirm clears the device's block on the server and goes through CompanyLogo, reaching
		// Title 2.5 s later.
		Assert.Equal("CompanyLogo", Host.SceneName);
		Assert.DoesNotContain(m_strDevice, GameServer.BlockedIds);
		Commands.Execute("wait 2.5");
		Assert.Equal("Title", Host.SceneName);
	}

	[Fact]
	public void WarningRepairSendsTheSavedAccountAndConfirmSavesCounter995()
	{
		Account saved = new Account();
		saved.m_nCount = 999;
		Save(saved);

		Boot.Start("warning");
		Commands.Execute("wait 0.5");
		Warning warning = GameObject.Find("UI Root").GetComponent<Warning>();
		Assert.Equal("CODE : " + m_strDevice, warning.m_lbCode.text);
		Assert.False(warning.m_ibConfirm.isEnabled);

		Commands.Execute("press OnPressRepair");
		Commands.Execute("wait 0.5");
		Assert.True(warning.m_ibConfirm.isEnabled);
		// The repair request carries the saved counter as the string "999".
		Assert.Equal("999", GameServer.Accounts[m_strDevice].m_WarningRequest["count"]);

		Commands.Execute("press OnPressConfirm");
		Commands.Execute("wait 0.5");
		Assert.Equal("CompanyLogo", Host.SceneName);
		Account account = Saved();
		// After Confirm, the save is rewritten with counter 995 and the device id.
		Assert.Equal(995, account.m_nCount);
		Assert.Equal(m_strDevice, account.m_strdeviceUniqueIdentifier);
	}

	/// <summary>
	/// Mode 0 opens "Day" plus the two-digit day, and mode 1 opens Infinity. The Korean row checks
	/// the _kr tips.
	/// </summary>
	[Theory]
	[InlineData(0, 3, false, "Day03")]
	[InlineData(0, 12, true, "Day12")]
	[InlineData(1, 3, false, "Infinity")]
	public void LoadingShowsATipFillsIn1_5sAndOpensTheLevel(int nMode, int nDay, bool bKorean, string strLevel)
	{
		DataManager.Instance.m_nGameMode = nMode;
		DataManager.Instance.m_nDay = nDay;
		DataManager.Instance.GetAccount().m_eLanguageOption = bKorean ? SystemLanguage.Korean : SystemLanguage.English;
		TextData texts = DataManager.Instance.GetTextData();

		Boot.Start("Loading");
		LoadingScene loading = GameObject.Find("UI Root").GetComponent<LoadingScene>();
		Commands.Execute("wait 1");
		// The tip must be one of comment ids 1201 to 1206.
		Assert.Contains(loading.m_lbTip.text, Enumerable.Range(1201, 6).Select(n => bKorean ? texts.GetComment_kr(n) : texts.GetComment(n)));
		// At 1 s of a 1.5 s fill, the expected fill is about 1 / 1.5 ≈ 0.67.
		Assert.InRange(loading.m_sprLoadingProgress.fillAmount, 0.6f, 0.7f);
		Assert.Equal("Loading", Host.SceneName);

		Commands.Execute("wait 0.6");
		Assert.Equal(strLevel, Host.SceneName);
	}
}
