/*
 * Names four parts, Head, two wings and Tail, valued zero to three.
 */
using UnityEngine;

public enum PlayerParts {
	Head,
	RWing,
	LWing,
	Tail,
}
