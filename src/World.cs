/// <summary>
/// Map sizes; MAX_ALLSTAGE is 9 themes times 4 stages times 5 rounds, which is 180.
/// </summary>
static class World {

    public const int MAX_THEME = 9;
    public const int MAX_STAGE = 4;
    public const int MAX_ROUND = 5;
    public const int MAX_LEVEL = 5;
    public const int MAX_CLEAR_POINT = 3;

    public const int MAX_ALLSTAGE = MAX_THEME * (MAX_STAGE*MAX_ROUND);
}
