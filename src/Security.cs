static class Security
{	
	/// <summary>
	/// Caps on held currency: gold 1,000,000; cash and free cash 80,000 each.
	/// </summary>
	public const int MAX_GOLD = 1000000;
	public const int MAX_CASH = 80000;
	public const int MAX_FREECASH = 80000;
	public const int MAX_PURCHASE = 22000;		// 일일 최대 구매 가능 골드
	public const int MAX_BUYGOLD = 300000;		// 일일 최대 구매 가능 골드
	
	public const float CHEAT_CHECK_TIME = 2.0f; // 내구도 체크
}
