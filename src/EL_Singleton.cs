/*
 * Base for MonoBehaviour singletons. The first instance to run Awake calls Initialize, survives
 * scene loads and becomes what GetInstance returns, while any later instance destroys its own
 * GameObject.
 */
using UnityEngine;



public abstract class EL_Singleton<T> : MonoBehaviour
	where T : EL_Singleton<T>
{
	protected abstract void Initialize();
	
	protected EL_Singleton()
	{}
	
	public static T GetInstance()
	{
		return sInstance;
	}
	
	private void Awake()
	{
		if ( sInstance != null && sInstance != this ) {
			GameObject.Destroy( gameObject );
			return;
		}
		
		// Initialize runs before the instance is assigned, so GetInstance still returns null
		// inside it.
		Initialize();
		GameObject.DontDestroyOnLoad( gameObject );
		sInstance = ( T )this;
	}
	
	private static T sInstance;
}
