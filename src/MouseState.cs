/*
 * Names three button states: up this frame, down this frame, held.
 */
using UnityEngine;

public enum MouseState
	{
		UpThisFrame,
		DownThisFrame,
		HeldDown,
	}
