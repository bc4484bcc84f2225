/*
 * Places this object at a bottom screen corner of the main camera once, when Start runs, depending
 * on type.
 */
using UnityEngine;

[System.Serializable]
public partial class bord : MonoBehaviour
{
    public int type;
    public Camera cam;

    public bord() { }

    public virtual void Start()
    {
        // Needs an object tagged MainCamera with a camera component when Start runs.
        cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
        // Type 1 pins bottom-left, type 2 bottom-right, 8 units ahead; others stay put.
        if (type == 1)
            transform.position = cam.ScreenToWorldPoint(new Vector3(0, 0, 8));
        else if (type == 2)
            transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 8));
    }

    public virtual void Main() { }
}
