using UnityEngine;
using WelbeVel.Common;

namespace WelbeVel.MoreGames
{
    /// <summary>
    /// Shows the maker's other games by opening their store page.
    /// </summary>
    public class MoreGamesManager : Singleton<MoreGamesManager>
    {
        public string MoreGamesUrl;

        public void Show()
        {
            Application.OpenURL(MoreGamesUrl);
        }
    }
}
