/*
 * Passes an animation name to the assigned sprite's animation player.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	public exSprite	character;	// なんちゃって自機SP
	
	void	PlaySpriteAnim( string _name )
	{
		character.spanim.Play( _name );
	}
}
