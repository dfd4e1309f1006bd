/*
 * Moves the inherited RectTransform's anchored position by a fixed offset over a set duration,
 * either forward or in reverse.
 */
using UnityEngine;
using System.Collections;

namespace FENRADEX.Core.HelperComponent
{
    public class UIMoveBy : OutsiteTargetRectTransform
    {
        [SerializeField]
        private Vector2 distance = default;

        [SerializeField]
        private float duration = default;

        [ContextMenu("Move")]
        public void Move()
        {
            StartCoroutine(MoveAsync(distance));
        }

        [ContextMenu("MoveReverse")]
        public void MoveReverse()
        {
            // Moves by the negated offset from wherever it is now, so running this after a
            // finished Move brings it back to where it started.
            StartCoroutine(MoveAsync(-distance));
        }

        /// <summary>
        /// Interpolates linearly from the position at call time. For example, with duration 0.5 and
        /// steps of 0.2, t goes 0, 0.2, 0.4, 0.5, giving factors 0, 0.4, 0.8, 1.
        /// </summary>
        private IEnumerator MoveAsync(Vector2 distance)
        {
            float t = 0;
            Vector3 start = TargetRectTransform.anchoredPosition;
            Vector2 target = TargetRectTransform.anchoredPosition + distance;

            while (t <= duration)
            {
                // A zero duration uses a factor of 1, so it jumps to the target at once.
                TargetRectTransform.anchoredPosition = Vector2.Lerp(start, target, duration > 0f ? t / duration : 1f);
                if (t >= duration)
                    break;
                // MoveTowards stops t at the duration, so the last pass lands exactly on the
                // target and then breaks.
                t = Mathf.MoveTowards(t, duration, Time.deltaTime);

                yield return new WaitForEndOfFrame();
            }

            yield return null;
        }
    }
}
