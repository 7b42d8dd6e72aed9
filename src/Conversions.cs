/*
 * Static multipliers that turn metres per second into knots and metres into feet.
 */
using UnityEngine;

public class Conversions  
{
	public static float MetersPerSecondToKnots = 1.94f;
	
	public static float MetersToFeet = 3.28f;
}
