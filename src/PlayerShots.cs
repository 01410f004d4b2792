/*
 * Parallel to Special take 0 to 4, Broken 5, None 6, and Dirty minus one.
 */
using UnityEngine;

public enum PlayerShots {
	Parallel,
	Wide,
	Laser,
	Chase,
	Special,
	Broken,
	None,
	
	Dirty = -1,
}
