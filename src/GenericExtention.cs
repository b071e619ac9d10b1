/*
 * Shuffles any IList in place (Fisher–Yates): from the end, each slot swaps with a random index at
 * or below it.
 */
using System;
using System.Collections.Generic;

public static class GenericExtention
{
	public static void Shuffle<T>(this IList<T> list)  
	{  
		var rng = new System.Random();   
		var n = list.Count;  
		while (n > 1) {  
			n--;  
			var k = rng.Next(n + 1);  
			var value = list[k];  
			list[k] = list[n];  
			list[n] = value;  
		}  
	}  
}
