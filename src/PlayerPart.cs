/*
 * Holds a player part and its gun barrels: scene object, model, material, location, cost, type and
 * level. Clear destroys the part's object and each barrel's object, then drops the references.
 * Copy takes type, level and location from another part and builds new barrel entries that carry
 * only shot type and level.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunBarrels
{
	public GameObject				obj		= null;
	public GameObject				model	= null;
	public Material					mat		= null;
	public GameObject				location = null;
	
	public int						cost	= 0;
	
	public PlayerShots				playerShots	= PlayerShots.Dirty;
	public int						level	= -1;
	
	/// <summary>
	/// playerShots and level survive Clear.
	/// </summary>
	public void Clear()
	{
		GameObject.Destroy( obj );
		obj						= null;
		model					= null;
		mat						= null;
		location				= null;
		
		cost					= 0;
	}
	
	/// <summary>
	/// Copies only the shot setting and level. The object references and cost are left unchanged.
	/// </summary>
	public void Copy( GunBarrels obj )
	{
		this.playerShots	= obj.playerShots;
		this.level			= obj.level;
	}
}

public class PlayerPart
{
	public GameObject				obj		= null;
	
	public GameObject				model	= null;
	public Material					mat		= null;
	public GameObject				location = null;
	
	public int						cost	= 0;
	
	public int						type	= -1;
	public int						level	= -1;
	public List<GunBarrels>			gunBarrels	= new List<GunBarrels>();
	
	public void Clear()
	{
		gunBarrels.ForEach( x => x.Clear() );
		// gunBarrels becomes null, so a cleared part needs Copy, which makes a new list, before
		// Clear can run again.
		gunBarrels = null;
		
		GameObject.Destroy( obj );
		obj						= null;
		model					= null;
		mat						= null;
		location				= null;
		cost					= 0;
	}
	
	/// <summary>
	/// location is shared with the source, not duplicated. Returns this so that calls can be
	/// chained.
	/// </summary>
	public PlayerPart Copy( PlayerPart cp )
	{
		type			= cp.type;
		level			= cp.level;
		location		= cp.location;
		
		gunBarrels		= new List<GunBarrels>();
		foreach( GunBarrels it in cp.gunBarrels )
		{
			GunBarrels val = new GunBarrels();
			val.Copy( it );
			gunBarrels.Add( val );
		}
		return this;
	}
}
