/*
 * Names four sides, Upper through Left, valued zero to three.
 */
using UnityEngine;

public enum GenerateDirection {
	Upper,
	Lower,
	Right,
	Left,
}
