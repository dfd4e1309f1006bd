/*
 * A weighted part that raises its onDetach event when detached. Its weight feeds random selection,
 * and subclasses may override it.
 */
using UnityEngine;
using UnityEngine.Events;

public class StickmanDetachable : MonoBehaviour, TELRANOR.IWeighted {
    [SerializeField]
    protected float detachableWeight = 1;

    [Space]
    [SerializeField]
    private UnityEvent onDetach = new UnityEvent ();

    public virtual float Weight => this.detachableWeight;

    [ContextMenu ("Detach")]
    public void Detach () {
        this.onDetach.Invoke ();
    }
}
