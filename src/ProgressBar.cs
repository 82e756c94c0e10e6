/*
 * Each frame, copies the Progress of a LoadingScreen on the same GameObject into a fill image and
 * a percent label.
 */
using UnityEngine;
using UnityEngine.UI;


using WelnoliaLoadingScreen;

public class ProgressBar : MonoBehaviour
{
    public Image Bar;
    public Text Text;
    private LoadingScreen ls;

    private void Start()
    {
        ls = GetComponent<LoadingScreen>();
    }

    private void Update()
    {
        if (Bar != null)
        {
            Bar.fillAmount = ls.Progress;
        }
        if (Text != null)
        {
            // The cast cuts off the fraction, so 0.456 shows as 45%.
            Text.text = (int)(ls.Progress * 100) + "%";
        }
    }
}
