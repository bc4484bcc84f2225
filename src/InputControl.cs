using UnityEngine;

public class InputControl : MonoBehaviour {
	public static bool isFire;
	// Wired to the battle's Fire button.
	public void Fire () {
		isFire = true;
	}
}
