/// <summary>
/// Game-wide limits; the three reward times work out to 180, 300 and 300.
/// </summary>
static class Contents {

    public const int MAX_STAGE = 100;
    public const int MAX_RANK = 50;

    public const int REWARD_TIME_GOLD = 60 * 3;
    public const int REWARD_TIME_CASH = 60 * 5;
    public const int REWARD_TIME_BOX = 60 * 5;
}
