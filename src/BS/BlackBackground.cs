using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace BS
{
	public class BlackBackground : MonoBehaviour
	{
		[SerializeField]
		Image image;
		[SerializeField]
		Button button;

		/// <summary>
		/// Removals are deferred to LateUpdate; re-adding a child in the same frame cancels its
		/// pending removal.
		/// </summary>
		HashSet<Transform> childrenToRemove = new HashSet<Transform>();
		Dictionary<Transform, Transform> formerParents = new Dictionary<Transform, Transform>();

		public event Action OnTapped;

		public void LateUpdate()
		{
			// Each child goes back to the parent it had when added; one that was never added here
			// would throw on lookup.
			foreach (Transform child in this.childrenToRemove)
			{
				// Parent order matters
				child.SetParent(this.formerParents[child]);
			}

			this.childrenToRemove.Clear();
		}

		public void SetVisible(bool visible)
		{
			this.image.enabled = visible;
			this.button.enabled = visible;
		}
		
		public void TriggerOnTapped()
		{
			OnTapped?.Invoke();
		}

		/// <summary>
		/// Run in LateUpdate
		/// </summary>
		public void AddChild(Transform childTransform)
		{
			this.childrenToRemove.Remove(childTransform);

			// A child re-added before LateUpdate moved it back keeps the parent it had first.
			if (childTransform.parent != this.transform)
			{
				this.formerParents[childTransform] = childTransform.parent;
			}
			childTransform.SetParent(this.transform);
		}

		/// <summary>
		/// Run in LateUpdate
		/// </summary>
		public void RemoveChild(Transform childTransform)
		{
			 if (this.childrenToRemove.Contains(childTransform) == false)
			{
				this.childrenToRemove.Add(childTransform);
			}
		}
	}
}
