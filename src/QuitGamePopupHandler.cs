/*
 * Shows a quit confirmation box, one at a time. Yes quits the application. No closes the box and
 * opens the more-games screen. Both clear the flag that blocks a repeat box.
 */
using UnityEngine;
using WelbeVel.UI;
using WelbeVel.MoreGames;
using WelbeVel.Common;

public class QuitGamePopupHandler : MonoBehaviour
{
    const string Message = "Do you want to quit the game?";

    [SerializeField]
    private bool _isShowing;

    #region Public API

    public void Show()
    {
        // Keeps a second box from stacking over one that is already open.
        if (_isShowing) return;
        
        MenuManager.Instance.MessageBox(Message, MessageType.Default,
                                        new System.Action(Yes), new System.Action(No));
        _isShowing = true;
    }

    public void Hide()
    {
        _isShowing = false;
    }

    #endregion

    private void Yes()
    {
        Hide();
        Application.Quit();
    }

    private void No()
    {
        Hide();
        Singleton<MoreGamesManager>.Instance.Show();
    }
}
