/*
 * Animates a text label with one, two, then three trailing dots, each shown for two seconds, and
 * repeats this forever from the label's starting text.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class LoadingText : MonoBehaviour
{
    public Text textComponent;

    protected string text;
    public float waitTime = 3.0f;

    // Use this for initialization
    public void Start()
    {
        text = textComponent.text;
        StartCoroutine(loadingTextEffect(2.0f));
    }

    IEnumerator loadingTextEffect(float waitTime)
    {
        textComponent.text = text + ".";
        yield return new WaitForSeconds(waitTime);
        textComponent.text = text + "..";
        yield return new WaitForSeconds(waitTime);
        textComponent.text = text + "...";
        yield return new WaitForSeconds(waitTime);
        // Starts a fresh coroutine to loop; dots are added to the saved text each time, so they
        // never pile up.
        StartCoroutine(loadingTextEffect(2.0f));
    }
}
