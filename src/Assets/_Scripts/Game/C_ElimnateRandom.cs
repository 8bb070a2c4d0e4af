/*
 * Picks a random item other than the last one picked; with a single item that item is picked.
 */
using System.Collections.Generic;
using UnityEngine;

public static class C_ElimnateRandom<T> where T : class {

	public static T f_EliminatingRandom( T last, List<T> items ) {
		List<T> rest = items.FindAll( item => item != last );
		if( rest.Count == 0 ) {
			rest = items;
		}
		return rest[Random.Range( 0, rest.Count )];
	}
}
