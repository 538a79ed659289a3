/// <summary>
/// CharAni gives integer indices 0 to 24 for character animations, with ten special slots SPC01 to
/// SPC10 at 15 to 24 and MAX at 25 as their count. Character holds limits: four characters, level
/// 30, 100 inventory weapons and 100 items, 20 grenades, and three weapon, three item and one
/// grenade slot. CHARACTER lists four character ids, 1001 to 1004, whose values repeat the digits
/// in their names.
/// </summary>
static class CharAni {

  public const int ATTACK1 = 0;
  public const int ATTACK2 = 1;
  public const int DAMAGE1 = 2;
  public const int DAMAGE2 = 3;
  public const int DIE = 4;
  public const int IDLE = 5;
  public const int LOBBY = 6;
  public const int LOSE = 7;
  public const int LOWLIFE = 8;
  public const int THANKS = 9;
  public const int USEITEM = 10;
  public const int WALK = 11;
  public const int WIN = 12;
  public const int HIT1 = 13;
  public const int HIT2 = 14;
  public const int SPC01 = 15;
  public const int SPC02 = 16;
  public const int SPC03 = 17;
  public const int SPC04 = 18;
  public const int SPC05 = 19;
  public const int SPC06 = 20;
  public const int SPC07 = 21;
  public const int SPC08 = 22;
  public const int SPC09 = 23;
  public const int SPC10 = 24;

    public const int MAX = 25;
}

static class Character {

    public const int MAX_CHARACTER = 4;
    public const int MAX_LEVEL = 30;
    public const int MAX_INVENTORY_WEAPONS = 100;
    public const int MAX_INVENTORY_ITEMS = 100;
    public const int MAX_INVENTORY_GRENADES = 20;
    public const int MAX_WEAPON_SLOT = 3;
    public const int MAX_ITEM_SLOT = 3;
    public const int MAX_GRENADE_SLOT = 1;
}

/// <summary>
/// Character ids of the character table; the values are in the names.
/// </summary>
public enum CHARACTER
{
    e_1001_agent_astefanita = 1001,
    e_1002_agent_hasmira = 1002,
    e_1003_doctor_francis = 1003,
    e_1004_marine_evangeline = 1004
}
