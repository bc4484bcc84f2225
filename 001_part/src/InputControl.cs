using UnityEngine;

public class InputControl : MonoBehaviour {
	public static bool isFire;
}
