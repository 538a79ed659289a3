using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// The saved container and its reader and writer. Callers copy the live account in with
/// SetAccount and write this object with SaveGameData; LoadGameData returns a new container whose
/// account they take. File names are bare (SAVE.FILE) and live in Application.persistentDataPath.
/// </summary>
[Serializable]
public class SaveData
{
    Account m_Account;

    // .NET keeps BinaryFormatter off unless the program's runtime settings turn it on; Unity always
    // has it, so the save turns it on itself, whatever program hosts the game.
    static SaveData()
    {
        AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
    }

    public void SetAccount(Account account)
    {
        m_Account = account;
    }

    public Account GetAccount()
    {
        return m_Account;
    }

    public bool IsHaveFile(string strFile)
    {
        return File.Exists(Path.Combine(Application.persistentDataPath, strFile));
    }

    public void SaveGameData<T>(T data, string strFile)
    {
        using (FileStream stream = File.Create(Path.Combine(Application.persistentDataPath, strFile)))
        {
            new BinaryFormatter().Serialize(stream, data);
        }
    }

    public T LoadGameData<T>(string strFile)
    {
        using (FileStream stream = File.OpenRead(Path.Combine(Application.persistentDataPath, strFile)))
        {
            return (T)new BinaryFormatter().Deserialize(stream);
        }
    }
}
