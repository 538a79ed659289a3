using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain lazy singleton, so it outlives every scene load. The first access loads the five tables
/// and takes the native screen size; the account is built on the first GetAccount().
/// </summary>
public class DataManager
{
    static DataManager m_Instance;

    public static DataManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new DataManager();

            return m_Instance;
        }
    }

    public int m_nGameState;                // GameState values: 1 title, 3 lobby, 5 play
    public int m_nGameMode;                 // GameMode values: 0 story, 1 endless, 2 rank
    public int m_nDay = 1;                  // day being played, 1..25
    public bool m_bNight;

    public RankData[,] m_RankList = new RankData[(int)RANK_TYPE.e_MAX, Contents.MAX_RANK];
    public int[] m_RankLength = new int[(int)RANK_TYPE.e_MAX];
    public RANK_TYPE m_eRankType;

    public Resolution m_Resolution;

    // Totals of the current run
    public int m_nScore;
    public int m_nExp;
    public int m_nGold;
    public int m_nFreeCash;
    public int m_nKillZombie;
    public int m_nHitZombie;
    public int m_nFireCount;
    public int m_nZombieCount;
    public int m_nCombo;
    public int m_nMaxCombo;
    public float m_fComboFalgCount;
    public bool m_bComboFlag;
    public bool m_bResult;
    public bool m_bVehicleAlarmEvent;
    public bool m_bUsedGrenade;
    public int m_nItemDropRate = 1;
    public int m_nPlayTime;

    Account m_Account;
    SaveData m_SaveData = new SaveData();
    WeaponData m_WeaponData = new WeaponData();
    ItemData m_ItemData = new ItemData();
    PlayerData m_PlayerData = new PlayerData();
    MonsterData m_MonsterData = new MonsterData();
    TextData m_TextData = new TextData();
    string m_strIdentifier;

    DataManager()
    {
        // Read before any Screen.SetResolution: the graphics options compare against the native size.
        m_Resolution.nWidth = Screen.width;
        m_Resolution.nHeight = Screen.height;
    }

    public Account GetAccount()
    {
        if (m_Account == null)
            m_Account = new Account();

        return m_Account;
    }

    public void SetAccount(Account account)
    {
        m_Account = account;
    }

    public SaveData GetSaveData()
    {
        return m_SaveData;
    }

    public WeaponData GetWeaponData()
    {
        return m_WeaponData;
    }

    public ItemData GetItemData()
    {
        return m_ItemData;
    }

    public PlayerData GetPlayerData()
    {
        return m_PlayerData;
    }

    public MonsterData GetMonsterData()
    {
        return m_MonsterData;
    }

    public TextData GetTextData()
    {
        return m_TextData;
    }

    public string GetIdentifier()
    {
        return m_strIdentifier;
    }

    public void SetIdentifier(string strIdentifier)
    {
        m_strIdentifier = strIdentifier;
    }

    /// <summary>
    /// Rows of a tab-separated TextAsset under Resources, each a map from the column names of the
    /// header line to the cells. Empty lines are skipped.
    /// </summary>
    public static List<Dictionary<string, string>> LoadTable(string strPath)
    {
        List<Dictionary<string, string>> listRows = new List<Dictionary<string, string>>();
        TextAsset textAsset = Resources.Load(strPath) as TextAsset;
        string[] strLines = textAsset.text.Replace("\r", "").Split('\n');
        string[] strColumns = strLines[0].Split('\t');

        for (int i = 1; i < strLines.Length; i++)
        {
            if (strLines[i].Trim().Length == 0)
                continue;

            string[] strCells = strLines[i].Split('\t');
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int j = 0; j < strColumns.Length && j < strCells.Length; j++)
                row[strColumns[j]] = strCells[j];

            listRows.Add(row);
        }

        return listRows;
    }
}
