/*
 * Numbers fourteen entries from zero; NUM counts them, NONE sits at minus one.
 */
using UnityEngine;

public enum POEM_TYPE
{
	NONE = -1,

	STAGE_01 = 0,
	STAGE_02,
	STAGE_03,
	STAGE_04,
	STAGE_05,
	STAGE_06,
	STAGE_07,
	STAGE_08,
	STAGE_09,
	STAGE_10,

	TUTORIAL_END,
	STAGE_CLEAR,
	PARTS_COMP_0,
	PARTS_COMP_1,

	NUM
}
