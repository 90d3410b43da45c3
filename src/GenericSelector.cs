/*
 * Picks a key at random with probability proportional to its weight. It draws a number between 0
 * and the total weight, then walks the entries summing weights until the running sum reaches the
 * draw.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GenericSelector<OutcomeType> where OutcomeType : class {
	public static OutcomeType Select(Dictionary<OutcomeType, float> chances){
		OutcomeType selection = null;
		
		float totalChances = 0;
		
		foreach (var entry in chances){
			totalChances += entry.Value;
		}
		
		// For weights A=1 and B=3 the total is 4. A draw of 2.5 passes A (sum 1) and stops at B
		// (sum 4). An empty dictionary returns null.
		float rest = Random.Range(0.0f, totalChances);
		
		float value = 0;
		
		foreach (var entry in chances){
			value += entry.Value;
			if (rest <= value){
				selection = entry.Key;
				break;
			}
		}
		
		return selection;
	}
}
