/*
 * Builds a dictionary from an array of values, keyed by each value's own GetID(). It adds a lookup
 * that yields the default value for unknown keys instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class EL_IDMap<T_ID, T_VALUE> : Dictionary<T_ID, T_VALUE>
	where T_ID : IComparable
	where T_VALUE : EL_IDMapValue<T_ID>
{
	public EL_IDMap( T_VALUE[] iArray, T_ID iInvalidID )
	{
		mInvalidID = iInvalidID;
		
		// An entry whose ID equals the invalid ID, or repeats an earlier ID, is logged and
		// skipped, so the first occurrence of an ID wins.
		for ( int iii = 0; iii < iArray.Length; ++iii ) {
			T_ID tID = iArray[iii].GetID();
			
			if ( tID.CompareTo( mInvalidID ) == 0 ) {
				Debug.LogError( string.Format( "EL_IDMap<{0}> : invalid id [{1}] = {2}", typeof(T_VALUE), iii, tID ) );
			} else if ( ContainsKey( tID ) ) {
				Debug.LogError( string.Format( "EL_IDMap<{0}> : overlap id [{1}] = {2}", typeof(T_VALUE), iii, tID ) );
			} else {
				Add( tID, iArray[iii] );
			}
		}
	}
	
	public T_VALUE Get( T_ID iID )
	{
		T_VALUE tRes = default(T_VALUE);
		
		if ( TryGetValue( iID, out tRes ) == false ) {
			tRes = default(T_VALUE);
		}
		
		return tRes;
	}
	
	private readonly T_ID mInvalidID;
}
