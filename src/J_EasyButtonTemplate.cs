using UnityEngine;

/// <summary>
/// Empty template: Main does nothing, so attaching this adds no behaviour.
/// </summary>
[System.Serializable]
public class J_EasyButtonTemplate : MonoBehaviour
{
    public J_EasyButtonTemplate() { }

    public virtual void Main() { }
}
