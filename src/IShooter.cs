/*
 * Declares how a shooter is set up: a label, clearing, one full bullet setup with defaults for
 * every setting, three narrower setups taking subsets of the same settings, attribute and
 * animation setters, and an awake call that takes generation, hit point, point and honey values
 * and returns a flag. After the bullet name and boss flag, the sixteen settings of setBullet share
 * their names with the sixteen BulletParam flags.
 */
using UnityEngine;

public interface IShooter
{
	string labelName	{ set; get; }

	void clearShooter();
	/// <summary>
	/// Every parameter but the bullet name has a default, so callers pass only what they change;
	/// cycleWait defaults to positive infinity, not a finite wait.
	/// </summary>
	void setBullet(
		string	bulletName,
		bool	boss			= false,
		float	firstPosition	= 0.0f,
		bool	lookForward		= false,
		float	periodicAngle	= 0.0f,
		float	angle			= 0.0f,
		float	angleRange		= 1.0f,
		float	angleVariate	= 0.0f,
		float	speed			= 10.0f,
		float	speedVariate	= 0.0f,
		float	setSpeedVariate	= 0.0f,
		float	firstWait		= 0.0f,
		float	cycleWait		= float.PositiveInfinity,
		float	waveWait		= 1.0f,
		int		rangeCount		= 1,
		int		setCount		= 1,
		int		cycleCount		= 1,
		int		waveCount		= 1
		);
	/// <summary>
	/// Takes no angle, angle variation, speed variation or cycle settings, and has no defaults.
	/// </summary>
	void setLookRangeBullet(
		string	bulletName, 
		float	firstPosition,
		float	angleRange,
		float	speed,
		float	setSpeedVariate,
		float	firstWait,
		float	waveWait,
		int		rangeCount, 
		int		setCount, 
		int 	waveCount
		);
	/// <summary>
	/// Same settings as setLookRangeBullet plus a fixed angle.
	/// </summary>
	void setRangeBullet(
		string	bulletName, 
		float	firstPosition,
		float	angle,
		float	angleRange,
		float	speed,
		float	setSpeedVariate,
		float	firstWait,
		float	waveWait,
		int		rangeCount, 
		int		setCount, 
		int 	waveCount);
	/// <summary>
	/// Adds angle variation, cycle wait and cycle count, but drops angleRange, setSpeedVariate and
	/// setCount.
	/// </summary>
	void setAroundBullet(
		string	bulletName, 
		float	firstPosition,
		float	angle,
		float	angleVariate,
		float	speed,			
		float	firstWait,
		float	cycleWait,
		float	waveWait,
		int		rangeCount,
		int 	cycleCount,
		int 	waveCount
		);
	void setAttribute(float angle, float angleRate, float speed, float speedRate);
	void setAnima(string animation);
	bool awake(bool hasGeneration, int hitpoint, int point, int honey);
}
