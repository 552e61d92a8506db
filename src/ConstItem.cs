/// <summary>
/// Holds token item identifiers and the icon names that go with currencies and tokens.
/// </summary>
public class ConstItem
{
	// TOKENS
	public const string TOKEN_BRONZE_COIN				= "TOK0001";
	public const string TOKEN_BLUEPRINT				= "TOK0002";
	public const string TOKEN_LOTTERY_TICKET			= "TOK0003";
	public const string TOKEN_GOLDEN_TICKET			= "TOK0004";
	
	public const string SPRITE_CASH					= "home_icon_money_01";
	public const string SPRITE_GOLD					= "home_icon_gold_01";
	/// <summary>
	/// Each token icon name is "general_icon_token_" followed by the token identifier, e.g.
	/// TOK0001; TOK0004 has no icon constant here.
	/// </summary>
	public const string SPRITE_BRONZE_COIN			= "general_icon_token_TOK0001";
	public const string SPRITE_BLUEPRINT				= "general_icon_token_TOK0002";
	public const string SPRITE_LOTTERY_TICKET			= "general_icon_token_TOK0003";
}
