/*
 * Mirrors the saved "Sound" flag onto a toggle and an AudioSource, playing or stopping it at start
 * and whenever the toggle changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {
	public Toggle sound;
	public AudioSource audioSound;

	
	// Use this for initialization
	void Start () {
		// An unset key reads 0, so sound defaults to on.
		if(PlayerPrefs.GetInt("Soundfirst") == 0) {
			PlayerPrefs.SetInt("Soundfirst", 1);
            PlayerPrefs.SetInt("Sound",1);
		}
		if(PlayerPrefs.GetInt("Sound") == 1) {
			sound.isOn = true;
			audioSound.Play();
		}
		else {
			sound.isOn = false;
			audioSound.Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void ToggleSound () {
		if(sound.isOn) {
			PlayerPrefs.SetInt("Sound", 1);
			audioSound.Play();
		}
		else {
			PlayerPrefs.SetInt("Sound", 0);
			audioSound.Stop();
		}
	}
}
