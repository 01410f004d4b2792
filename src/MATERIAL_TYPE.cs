using UnityEngine;

public enum MATERIAL_TYPE
{
	/// <summary>
	/// NONE is -1 so PARALLEL starts at 0 and the real types can index arrays.
	/// </summary>
	NONE	= -1,

	PARALLEL,		// headshot 
	WIDE,			// ring
	LASER,			// H
	CHASE,			// coffin
	SPECIAL,

}
