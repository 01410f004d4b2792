/*
 * Lets a value report its own ID, whose type must be comparable.
 */
using UnityEngine;

public interface EL_IDMapValue <T_ID> where T_ID:System.IComparable
{
	T_ID GetID();
}
