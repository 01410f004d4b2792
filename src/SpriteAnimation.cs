using System;
using UnityEngine;

//! Sprite Manager Object
/*!
	SpriteManagerの生成物を管理するオブジェクト
 */

/// <summary>
/// Sprite animation controller.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("D Sprite/Sprite Animation Controller")]
public class SpriteAnimation : MonoBehaviour {

	/// <summary>
	/// Sprite animation control mode.
	/// </summary>
	[Flags]
	public enum AnimaCommand {
		/// <summary>
		/// The values run 0 to 4 in order, not as single bits, so End (3) has the same bits as
		/// Loop|Next. Compare modes with ==.
		/// </summary>
		None = 0, /// <summary>アニメーションを行わない</summary>
		Loop, /// <summary>アニメーションをループで再生</summary>
		Next, /// <summary>アニメーションを再生しnextSpriteSetへ移動</summary>
		End, /// <summary>一回アニメーション再生</summary>
		Finish /// <summary>アニメーションを終了し消滅</summary>
	}

	public float spCollider;
	public Sprite.Behavior spriteBehavior;

	public AnimaCommand animaMode = AnimaCommand.Loop;
	public float animaTimeRatio = 1f;

	public float lifeTime = float.PositiveInfinity;
	public float rotationSpeed = 20.0f;

	/// <summary>
	/// By default, Next and disappear both go to disappear00.
	/// </summary>
	public SpriteManager.SpriteSet nextSpriteSet = SpriteManager.SpriteSet.disappear00;
	public SpriteManager.SpriteSet disappearSpriteSet = SpriteManager.SpriteSet.disappear00;

}
