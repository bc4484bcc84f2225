using UnityEngine;

[System.Serializable]
public partial class TimedObjectDestructor : MonoBehaviour
{
    public float timeOut;
    public bool detachChildren;

    public TimedObjectDestructor() => timeOut = 1f;

    /// <summary>
    /// A serialized timeOut replaces the one-second default before Awake runs.
    /// </summary>
    public virtual void Awake() => Invoke("DestroyNow", timeOut);

    public virtual void DestroyNow()
    {
        // Detached children survive their parent's destruction.
        if (detachChildren)
            transform.DetachChildren();
        Object.DestroyObject(gameObject);
    }

    public virtual void Main() { }
}
