/*
 * Methods for inspector wiring that show or hide the LoadingScreen singleton and do nothing when
 * no instance exists.
 */
using WelnoliaLoadingScreen;
using UnityEngine;

public class LoadingScreenController : MonoBehaviour
{
    public void Show()
    {
        if (LoadingScreen.Instance != null)
        {
	        LoadingScreen.Instance.ShowLoadingScreen();
        }
    }

	public void Hide()
    {
        if (LoadingScreen.Instance != null)
        {
	        LoadingScreen.Instance.HideLoadingScreen();
        }
    }
}
