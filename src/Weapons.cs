/// <summary>
/// Weapon definition combining table data with live state: level, experience, price, durability and
/// an optional limit, then magazine and bullet counts each paired with a current value, plus reload
/// and refire times and damage, critical and accuracy figures.
/// </summary>
public struct Weapons
{
    public int nID;
    public int         nLevel;
    public int         nExp;
    public WEAPON_TYPE eType;
    public string      strName;
    public string      strPicture;
    public string      strScript;
    public int         nPrice;
    public int         nDurability;
	public bool	       bLimit;
	public int	       nLimit;

    public int           nMagazine;
    public int           nCurrMagazine;
    public int           nBullet;
    public int           nCurrBullet;
    public float       fReload;
    public float       fRefire;
    public int           nDamage;
    public int           nDamageRange;
    public float       fCritical;
    public int           nAccurate;

}
