/*
 * Declares an abstract MonoBehaviour base with a protected constructor and no members of its own.
 */
using UnityEngine;



public abstract class EL_SingletonBase : MonoBehaviour
{
	protected EL_SingletonBase()
	{}
}
