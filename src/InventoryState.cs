/// <summary>
/// Size limits grouped under Korean section comments for cards, enchants, the collection, decks and
/// character info. Some limits multiply out from others: 20 deck sockets times 2 pages gives the 40
/// in MAX_DECK_ALL_SOCKET, and 20 card sockets times 25 pages gives the 500 in MAX_CARD_INVENSLOT.
/// </summary>
static class InventoryState
{
	// 카드
	public const int MAX_CARD_SOCKET = 20;
	public const int MAX_CARD_PAGE = 25;
	public const int MAX_CARD_INVENSLOT = 500;
	
	// 엔챈트
	public const int MAX_ENCHANT_SOCKET = 6;
	public const int MAX_SKILL_SOCKET = 6;
	
	public const int MAX_SKILL_NUM = 18;
	public const int MAX_ENCHANT_CARD = 10;
	
	// 도감
	public const int MAX_COLLECT_SOCKET = 32;
	public const int MAX_COLLECT_PAGE = 62;
	public const int MAX_COLLECT_CARD = 2000;
	
	
	// 덱
	public const int MAX_DECK_SOCKET = 20;
	public const int MAX_DECK_PAGE = 2;
	public const int MAX_DECK_ALL_SOCKET = 40;
	
	
	// 캐릭터 정보
	public const int MAX_CARD_SELL = 18;
	public const int MAX_CARD_SET_COL = 3;
	public const int MAX_CARD_SET_ROW = 64;
	public const int MAX_CHARACTER_SLOT = 5;
	public const int MAX_ATTRIBUTE = 3;
}
