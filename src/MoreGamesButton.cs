/*
 * Opens the more-games screen when the Button on the same object is clicked, adding its click
 * listener on enable and removing it on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Common;
using WelbeVel.MoreGames;

public class MoreGamesButton : MonoBehaviour
{
    private Button _button;

    private void OnEnable()
    {
        if (_button == null)
        {
            _button = GetComponent<Button>();
        }

        if (_button != null)
        {
            _button.onClick.AddListener(OnClick);
        }
    }

    private void OnDisable()
    {
        if (_button != null)
        {
            _button.onClick.RemoveListener(OnClick);
        }
    }

    public void OnClick()
    {
        MoreGamesManager.Instance.Show();
    }
}
