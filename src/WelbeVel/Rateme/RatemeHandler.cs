using UnityEngine;
using WelbeVel.Common;
using WelbeVel.UI;

namespace WelbeVel.Rateme
{
    /// <summary>
    /// Asks the player to rate the game in a Rate message box; confirming opens the store page.
    /// </summary>
    public class RatemeHandler : Singleton<RatemeHandler>
    {
        public string Message = "Do you like the game? Please rate it!";

        public string StoreUrl;

        public void ShowNow()
        {
            MenuManager.Instance.MessageBox(Message, MessageType.Rate, Rate);
        }

        private void Rate()
        {
            Application.OpenURL(StoreUrl);
        }
    }
}
