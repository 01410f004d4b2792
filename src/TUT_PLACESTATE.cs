/// <summary>
/// Nine grid places, rows top to under, take 1 to 9; NUM is 10.
/// </summary>
public enum TUT_PLACESTATE {
	NONE,
	
	LEFT_TOP,
	CENTER_TOP,
	RIGHT_TOP,
	
	LEFT_CENTER,
	CENTER_CENTER,
	RIGHT_CENTER,
	
	LEFT_UNDER,
	CENTER_UNDER,
	RIGHT_UNDER,
	
	NUM,
}
