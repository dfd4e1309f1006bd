/*
 * Provides small coroutine builders for delays and timed progress. Execute lets code that is not a
 * MonoBehaviour start these coroutines on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
	public class CoroutineHelper : MonoBehaviour {
		public Coroutine Execute (IEnumerator enumerator) 
		{
			return StartCoroutine (enumerator);
		}

		public static IEnumerator DoInEndOfFrame(System.Action action)
		{
			yield return new WaitForEndOfFrame();
			if (action != null)
			{
				action();
			}
		}
		public static IEnumerator DoInNextFrame(System.Action action)
		{
			yield return null;
			if (action != null)
			{
				action();
			}
		}
		public static IEnumerator DoFor (DoForAction action, float time, bool unscaledTime = false)
		{
			var t = 0f;
			while (t < time)
			{
				var deltaTime = unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
				// MoveTowards caps t at time, so the last call reports progress exactly 1. A time
				// of zero or less skips the loop, so the action is never called.
				t = Mathf.MoveTowards(t, time, deltaTime);
				action(t/time);
				yield return null;
			}
		}

		public delegate void DoForAction(float progress);

		public static IEnumerator DoIn (System.Action action, float time)
		{
			// WaitForSeconds uses scaled time, so a time scale of zero holds the action back.
			yield return new WaitForSeconds(time);
			if (action != null)
			{
				action();
			}
		}
	}  
}
