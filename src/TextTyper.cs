using System.Collections;
using UnityEngine;

public class TextTyper : MonoBehaviour
{
    public GameObject[] images;
    public float letterPause = 0.1f;

    void Start()
    {
        // Start revealing the images!
        SetObjectiveText();
    }

    /// <summary>
    /// Image i appears at 1.9 + i * letterPause seconds, so with 0.1 three images appear at 1.9,
    /// 2.0 and 2.1.
    /// </summary>
    IEnumerator TypeText()
    {
        yield return new WaitForSeconds(1.9f);
        // Loop through each image.
        for (int i = 0; i < images.Length; i++)
        {
            // Show the image at the current index.
            images[i].SetActive(true);
            yield return new WaitForSeconds(letterPause);
        }
    }

    void OnEnable()
    {
    }
    public void SetObjectiveText()
    {
        StartCoroutine(TypeText());
    }
}
