using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Zombie base stats per day, Resources/Data/MonsterData.txt (days 1..25). The zombie class and
/// the day band multiply them. A day no row has gives 0.
/// </summary>
public class MonsterData
{
    Dictionary<int, MonsterStats> m_dicMonsters = new Dictionary<int, MonsterStats>();

    public MonsterData()
    {
        foreach (Dictionary<string, string> row in DataManager.LoadTable("Data/MonsterData"))
        {
            MonsterStats stMonster = new MonsterStats();
            stMonster.fHP = float.Parse(row["HP"], CultureInfo.InvariantCulture);
            stMonster.fAttack = float.Parse(row["Attack"], CultureInfo.InvariantCulture);

            m_dicMonsters[int.Parse(row["Day"])] = stMonster;
        }
    }

    MonsterStats Find(int nDay)
    {
        MonsterStats stMonster;
        m_dicMonsters.TryGetValue(nDay, out stMonster);
        return stMonster;
    }

    public float GetHP(int nDay)
    {
        return Find(nDay).fHP;
    }

    public float GetAttack(int nDay)
    {
        return Find(nDay).fAttack;
    }
}
