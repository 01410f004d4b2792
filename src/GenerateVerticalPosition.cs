using UnityEngine;

/// <summary>
/// Height at which a Left or Right entry appears, top to bottom in eighths of the screen:
/// DanmakuPath reads (int)value / 8, so Upper4 (0) is the top edge, Center (4) the middle and
/// Lower4 (8) the bottom edge. The digit counts eighths from the middle. Values run 0 to 8 in
/// declaration order; reordering changes stored integers.
/// </summary>
public enum GenerateVerticalPosition {
	Upper4,
	Upper3,
	Upper2,
	Upper1,
	Center,
	Lower1,
	Lower2,
	Lower3,
	Lower4,
}
