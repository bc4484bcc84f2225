using UnityEngine;

public class GameManager : MonoBehaviour {
	// The soldier sends this after its volley: the level starts again delay seconds later.
	void PlayerDie (float delay) {
		Invoke("Restart", delay);
	}
	void Restart () {
		Application.LoadLevel(Application.loadedLevel);
	}
}
