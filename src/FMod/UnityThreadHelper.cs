/*
 * Lets any thread queue actions that run on Unity's main thread. Queued actions run in the next
 * LateUpdate of the single persistent instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMod
{
	public class UnityThreadHelper : MonoBehaviour
	{
		public static UnityThreadHelper Instance { get; private set; }

		public void Awake()
		{
			if (Instance != null)
			{
				Destroy(gameObject);
				return;
			}

			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		private List<System.Action> callbacks = new List<System.Action>();

		public void DispatchToUnityThread(System.Action callback)
		{
			if (callback != null)
			{
				lock (this)
				{
					callbacks.Add(callback);
				}
			}
		}

		public void LateUpdate()
		{
			List<System.Action> pending;
			lock (this)
			{
				// The queue is copied and cleared under the lock, and the actions run outside it.
				// An action that queues another therefore adds it for the following frame without
				// deadlocking.
				pending = new List<System.Action>(callbacks);
				callbacks.Clear();
			}
			foreach (var cb in pending)
			{
				cb();
			}
		}
	}
}
