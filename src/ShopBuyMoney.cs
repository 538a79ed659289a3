static class ShopBuyMoney 
{
	
	/// <summary>
	/// Zero-based indices: ITEM_0n has the value n minus 1.
	/// </summary>
	public const int ITEM_01 = 0;		// 스텟
	public const int ITEM_02 = 1;		// 강화
	public const int ITEM_03 = 2;	 	// 교환
	public const int ITEM_04 = 3;	 	// 판매
	public const int ITEM_05 = 4;		// 입장
	public const int ITEM_06 = 5;		// 속도업
	public const int ITEM_07 = 6;		// 내구도
	public const int ITEM_08 = 7;		// 연장
	public const int ITEM_MAX = 8;		// 0-7:인게임 필요, 8: 중복 리스트

 	//골드 충전 시 골드 양
	public const int CHARGE_GOLD_01 = 10000; 		
	public const int CHARGE_GOLD_02 = 50000; 				
	public const int CHARGE_GOLD_03 = 100000;		
	public const int CHARGE_GOLD_04 = 200000; 			 			
	public const int CHARGE_GOLD_05 = 250000; 			 			
	/// <summary>
	/// Gold packs run 10,000 to 500,000; the last is 50 times the first.
	/// </summary>
	public const int CHARGE_GOLD_06 = 500000;


	//캐쉬 충전 시 캐쉬 양
	public const int CHARGE_CASH_01 = 100; 		
	public const int CHARGE_CASH_02 = 500; 				
	public const int CHARGE_CASH_03 = 1000;		
	public const int CHARGE_CASH_04 = 2000; 			 			
	public const int CHARGE_CASH_05 = 5000; 			 			
	/// <summary>
	/// Cash packs run 100 to 10,000; the last is 100 times the first.
	/// </summary>
	public const int CHARGE_CASH_06 = 10000;
}
