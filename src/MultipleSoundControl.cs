/*
 * Plays background music from Sounds and keeps the on/off choice in the PlayerPrefs key "Sound".
 * On first run the "Soundfirst" key reads 0, so Sound is set to 1. While Sound is 1, Sounds[1]
 * plays once and then Sounds[0] loops. The toggle is synced to the saved value only in level 0,
 * and ToggleSound restarts the loop or pauses it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MultipleSoundControl : MonoBehaviour {
    
    private AudioSource Asource;
    public AudioClip[] Sounds;
    public Toggle sounds;
    private void Awake() {
        Asource = GetComponent<AudioSource>();

        // Awake runs before OnEnable, so the first-run default is put in place here first.
        OnEnable();
        if(PlayerPrefs.GetInt("Sound") == 1) {
            if(Application.loadedLevel == 0) {
                sounds.isOn = true;
            }
            // Sounds needs at least two clips: index 1 is played once, then index 0 loops.
            StartCoroutine(StartSound());
        }
        else if(Application.loadedLevel == 0) {
            sounds.isOn = false;
        }
    }
    void OnEnable()
    {
        if(PlayerPrefs.GetInt("Soundfirst") == 0) {
            PlayerPrefs.SetInt("Sound",1);
            PlayerPrefs.SetInt("Soundfirst",1);
        }
    }
    void Start() {
    }
    void Update() {
    }
    public void ToggleSound() {
        if(sounds.isOn == true) {
            StartCoroutine(PlayLoop());
            PlayerPrefs.SetInt("Sound",1);
        }
        else if(sounds.isOn == false) {
            PlayerPrefs.SetInt("Sound",0);
            // Pause keeps the clip, but switching back on goes through PlayLoop, which restarts
            // Sounds[0] from its beginning.
            Asource.Pause();
        }
    }
    IEnumerator StartSound() {
        Asource.clip = Sounds[1];
        Asource.Play();
        yield return new WaitForSeconds(audio.clip.length);
        Asource.clip = Sounds[0];
        Asource.Play ();
        Asource.loop = true;
    }
    IEnumerator PlayLoop() {
        Asource.clip = Sounds[0];
        Asource.Play ();
        Asource.loop = true;
        yield return new WaitForSeconds(0);
    }
}
