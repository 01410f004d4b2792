/*
 * Holds laser settings edited in the inspector: collider radius, lengths, start offset, behavior,
 * animation mode, time ratio and rotation speed, plus the SpriteManager sets for the hit, head,
 * bottom and countdown sprites. It has no logic of its own. maxLength defaults to positive
 * infinity.
 */
using System;
using UnityEngine;

//! Sprite Manager Object
/*!
	SpriteManagerの生成物を管理するオブジェクト
 */

/// <summary>
/// Sprite lazer controller.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("D Sprite/Sprite Lazer Controller")]
public class SpriteLazer : MonoBehaviour {

	public float spCollider;
	public int lazerLength;
	public float startLength;
	public Sprite.Behavior spriteBehavior;
	public float firstPosition;

	public float maxLength = float.PositiveInfinity;
	public SpriteAnimation.AnimaCommand animaMode = SpriteAnimation.AnimaCommand.Loop;
	public float animaTimeRatio = 1f;
	public float rotationSpeed = 20.0f;

	public SpriteManager.SpriteSet hitSprite = SpriteManager.SpriteSet.lazer00Hit;
	public SpriteManager.SpriteSet headSprite = SpriteManager.SpriteSet.lazer00Head;
	public SpriteManager.SpriteSet bottomSprite = SpriteManager.SpriteSet.lazer00Bottom;
	public SpriteManager.LaserSet countDownSprite = SpriteManager.LaserSet.eLaserCountDown00;
}
