using System;
using System.Collections.Generic;

namespace TorriRo.Extensions
{
	public static class IListExtensions 
	{
	    /// <summary>
	    /// Shuffles any IList of type T using the Fisher-Yates shuffle algorithm.
	    /// </summary>
	    /// <param name="list">The list to shuffle.</param>
	    public static void Shuffle<T>(this IList<T> list) 
	    {
	        var rng   = new Random();
	
	        var count = list.Count;
	        // Lists with zero or one element are left unchanged.
	        while(count > 1) 
	        {
	            count--;
	            // The range includes count, so an element may stay in place. Excluding it biases
	            // the shuffle.
	            int randomIndex = rng.Next(count + 1);
	            T value = list[randomIndex];
	            list[randomIndex] = list[count];
	            list[count]       = value;
	        }
	    }
	}
}
