/*
 * Steps through an array of scene previews with next and previous buttons, showing only the one at
 * index, and loads a level for the chosen preview. Button presses play a click sound only while
 * the saved "Sound" value is 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour {
	public GameObject[] Scene;
	public Button next;
	public Button prev;
	int index;
    public AudioClip ClickBtn;
    public GameObject Message;
	// Use this for initialization
	void Start () {
		index = 0;
		Scene[index].SetActive(true);
		// At index 0 there is no earlier preview, so prev starts disabled.
		prev.enabled = false;
	}
	void Update() {
	}
	public void nextBtn() {
        Click();
		// With 3 previews, a press at index 1 moves to 2, and a press at index 2 only disables
		// next.
		if(index >= 0 && index < Scene.Length -1) {
			index ++;
			Scene[index - 1].SetActive(false);
			Scene[index].SetActive(true);
			prev.enabled = true;
		}
		else if(index == Scene.Length - 1) {
			next.enabled = false;
		}
	}
	public void prevBtn() {
        Click();
		// With 3 previews, a press at index 2 moves back to 1, and a press at index 0 only
		// disables prev.
		if(index > 0 && index <= Scene.Length - 1) {
			next.enabled = true;
			Scene[index - 1].SetActive(true);
			Scene[index].SetActive(false);
			index--;
		}
		else if(index == 0) {
			prev.enabled = false;
		}
	}
	public void SelectScene() {	
        // Preview 0 loads level 2 and saves "Scene" 1; preview 1 loads level 3 and saves 2. Other
        // previews show the Message for 5 s.
        if(index == 0) {
            Click();
            PlayerPrefs.SetInt("Scene",1) ;
            Application.LoadLevel(2);
        }
        else if(index == 1) {
            Click();
            PlayerPrefs.SetInt("Scene",2);
            Application.LoadLevel(3);
        }
        else StartCoroutine(message());
	}
    void Click () {
        if (PlayerPrefs.GetInt("Sound") == 1) {
            AudioSource.PlayClipAtPoint(ClickBtn,transform.position);
        }
    }
    IEnumerator message() {
        Message.SetActive(true);
        yield return new WaitForSeconds(5);
        Message.SetActive(false);
    }
}
