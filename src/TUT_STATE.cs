/// <summary>
/// Numbers tutorial steps with explicit values that skip numbers and do not follow declaration
/// order, so a step is known by its number, not its position.
/// </summary>
public enum TUT_STATE
{
	NONE = -1,
	
	WELCOME				= 0,
	
	/// <summary>
	/// Casting a skipped number such as 1 or 2 gives a value with no member name.
	/// </summary>
	DAILY_PRESENT		= 3,
	TOUCH_STAGE_SELECT	= 5,
	STAGE_LAYER_INFO	= 6,
	
	STAGE_COVER_INFO	= 10,
	STAGE_COVER_01		= 101,	// 101-124: STAGE_COVER_01 + i, one per ten stages
	/// <summary>
	/// Values fall back to 13 after STAGE_COVER_01, so sorting by value differs from declaration
	/// order.
	/// </summary>
	RESULT_BREAK		= 13,
	GET_MATERIAL		= 15,
	
	GOTO_HANGAR_0		= 17,
	GOTO_HANGAR_1		= 18,
	GOTO_HANGAR_2		= 19,
	
	HANGAR_INFO			= 20,
	HAND_HEAD1			= 21,
	
	CANNON_CREATE		= 22,
	CANNON_BYU_MEMORY	= 26,
	CANNON_BYU			= 27,
	CANNON_EQUIP		= 28,
	CANNON_RESET		= 31,
	
	GET_PARTS			= 33,
	
	GOTO_HANGAR_3		= 35,
	GOTO_HANGAR_4		= 36,
	GOTO_HANGAR_5		= 37,
	
	HAND_HEAD			= 38,
	CHANGE_PARTS		= 39,
	PARTS_LR1			= 0,
	PARTS_LR			= 40,
	PARTS_TAB			= 41,
	PARTS_LV2			= 42,
	PARTS_CHECKBOX		= 43,
	PARTS_RETURN_HANGAR = 44,
	SLOTCOST_INFO		= 45,
	PARTS_RIGHT_LEFT	= 46,
	PARTS_LEFT_RIGHT	= 47,
	PARTS_SELECT		= 48,
	OPEN_LV02			= 150,
	PARTS_SET			= 52,
	PARTS_CUSTOM		= 53,
	
	DAILY_PRESENT1		= 64,
	
	CHANGE_CANON			= 68,
	LV2						= 69,
	GET_3MATERIAL			= 70,
	CUSTOMIZE				= 71,
	RESULT_HAND				= 72,
	CUSTOMIZE_0				= 73,
	PURCHASE				= 80,
	SET						= 82,
	CANON_HAND_DIALOG		= 89,
	PARTS_HAND_DIALOG		= 90,
	CANON_LV2				= 91,
	NGH_PTS					= 92,
	NGH_END					= 93,
	
	/// <summary>
	/// NEW_STAGE at 100 sits just below the STAGE_COVER_01 block.
	/// </summary>
	NEW_STAGE				= 100,
	
	/// <summary>
	/// NUM is 125, one past the last STAGE_COVER_01 + i value.
	/// </summary>
	NUM						= 125
}
