/*
 * Static helpers that shuffle arrays and lists in place with Unity's random generator, and join
 * array items into a comma-separated string.
 */
using System;
using System.Collections.Generic;

public class ArrayUtil {
	
	public ArrayUtil () { 
	}

	public static void ShuffleArray<T>(T[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
			// Range(int, int) excludes its maximum, so i + 1 lets slot i keep its own item.
			int n = UnityEngine.Random.Range(0, i + 1);
			T temp = arr[i];
			arr[i] = arr[n];
			arr[n] = temp;
		}
	}
	
	public static void shuffleList<T>(List<T> list) {
		int n = list.Count;
		while (n > 1) {
			n--;
			int k = UnityEngine.Random.Range(0, n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}

	public static string IntToString<T>(T[] arr) {
		string str = string.Empty;
		for (int i = 0; i < arr.Length; i++) {
			// Example: {1, 2, 3} gives "1,2,3", and an empty array gives an empty string.
			str = str + ((i == 0) ? string.Empty : ",") + arr[i];
		}
		return str;
	}
}
