/*
 * Holds inspector settings for map playback: trajectory mirror and flip, an optional game speed,
 * and an optional enemy color override.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
	public bool	mirror		= false;			// マップデータのすべての軌道を、X軸方向に-1倍します
	public bool	flip		= false;			// マップデータのすべての軌道を、Y軸方向に-1倍します
	public bool	useGameSpeed= false;			// マップデータ内部で指定したスピードを使います
	public float gameSpeed	= 1f;
	
	public bool	useEnemyColor= false;			// エネミーの色を無理矢理に
	public Color enemyColor = new Color(1, 1, 1, 1);
}
