/*
 * Inspector-only settings for a trail: its material, time, and start and end widths.
 */
using UnityEngine;

/// <summary>
/// Sprite tail controller.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("D Sprite/Sprite Tail Controller")]
public class SpriteTail : MonoBehaviour {

	public Material material;
	public float time = 1.0f;
	public float startWidth = 8.0f;
	public float endWidth = 1.0f;
}
