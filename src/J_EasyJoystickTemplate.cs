using UnityEngine;

/// <summary>
/// Empty template: Main does nothing, so attaching this adds no behaviour.
/// </summary>
[System.Serializable]
public class J_EasyJoystickTemplate : MonoBehaviour
{
    public J_EasyJoystickTemplate() { }

    public virtual void Main() { }
}
