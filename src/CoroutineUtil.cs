/*
 * Coroutine that yields once per frame until the given number of real seconds has passed, so
 * Time.timeScale does not affect it.
 */
using UnityEngine;
using System.Collections;

public static class CoroutineUtil {

	public static IEnumerator WaitForRealSeconds(float time) {
		float start = Time.realtimeSinceStartup;
		
		while (Time.realtimeSinceStartup < start + time) {
			yield return null;
		}
	}
}
