using UnityEngine;

/// <summary>
/// Empty template: Main does nothing, so attaching this adds no behaviour.
/// </summary>
[System.Serializable]
public class J_EasyTouchTemplate : MonoBehaviour
{
    public J_EasyTouchTemplate() { }

    public virtual void Main() { }
}
