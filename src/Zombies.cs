/// <summary>
/// Name strings for ten zombie models and three colour suffixes, with members named by position
/// rather than by the text they hold; appending _a to _01 would give SimpleZombies_01_Blue.
/// </summary>
static class Zombies {

    public const string _01 = "SimpleZombies_01";
    public const string _02 = "SimpleZombies_02";
    public const string _03 = "SimpleZombies_03";
    public const string _04 = "SimpleZombies_Punk";
    public const string _05 = "SimpleZombies_BusinessMan";
    public const string _06 = "SimpleZombies_Sherif";
    public const string _07 = "SimpleZombies_Police";
    public const string _08 = "SimpleZombies_RiotCop";
    public const string _09 = "SimpleZombies_BeachBabe";
    public const string _10 = "SimpleZombies_Nazi";

    public const string _a = "_Blue";
    public const string _b = "_Green";
    public const string _c = "_Grey"; 
}
