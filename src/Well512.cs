/*
 * Produces pseudo-random 32-bit values from one shared 16-word static state, seeded once from
 * System.Random keyed to the current tick count; every overload draws from and advances that same
 * state.
 */
using System;
using UnityEngine;

public class Well512 {

	static uint[] state ;
	static uint index ;

	static Well512() {
		state = new uint[16];
		index = 0 ;

		System.Random seed = new System.Random((int)DateTime.Now.Ticks);
		for( int i=0;i<16;i++){
			state[i] = (uint)seed.Next() ;
		}
	}

	internal static uint Next( int minValue , int maxValue ) {
		return (uint)(Next()%(maxValue-minValue)+minValue) ;
	}

	public static uint Next( uint maxValue ){
		return Well512.Next()%maxValue ;
	}
	public static uint Next () {
		uint a, b, c, d;
		a = state[index];
		c = state[(index+13)&15];
		b = a^c^(a<<16)^(c<<15);
		c = state[(index+9)&15];
		c ^= (c>>11);
		a = state[index] = b^c;
		d = a^((a<<5)&0xDA442D24U);
		// Adding 15 under the 15 mask steps the index back one slot, so 0 wraps to 15.
		index = (index + 15)&15;
		a = state[index];
		state[index] = a^b^d^(a<<2)^(b<<18)^(c<<28);
		return state[index];
	}
}
