using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The set-up every test class shares: the engine stand-in reset, a fresh temp folder as the save
/// folder, the output captured, and (unless a class opts out) a new account; Dispose undoes it all.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> m_listOutput = new List<string>();
	protected readonly string m_strSaveDir;

	protected GameTest(bool bNewAccount = true)
	{
		m_strSaveDir = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
		Host.Reset();
		Directory.CreateDirectory(m_strSaveDir);
		Host.PersistentDataPath = m_strSaveDir;
		Host.Output = m_listOutput.Add;
		if (bNewAccount)
			DataManager.Instance.SetAccount(new Account());
	}

	public virtual void Dispose()
	{
		Host.Reset();
		Host.Output = Console.WriteLine;
		Directory.Delete(m_strSaveDir, true);
	}

	protected static void Save(Account account)
	{
		DataManager.Instance.GetSaveData().SetAccount(account);
		DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), "l4dfps.bin");
	}

	protected static Account Saved()
	{
		return DataManager.Instance.GetSaveData().LoadGameData<SaveData>("l4dfps.bin").GetAccount();
	}

	protected static string Text(int nID)
	{
		return DataManager.Instance.GetTextData().GetComment(nID);
	}

	protected static LobbyScene StartLobby()
	{
		Boot.Start("Lobby");
		Host.Frame();
		return GameObject.Find("UI Root").GetComponent<LobbyScene>();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string strLine in lines)
			Commands.Execute(strLine);
	}
}
