using UnityEngine;
using UnityEngine.UI;

namespace WelbeVel.UI
{
    /// <summary>
    /// Base for list rows. backGround is optional; when set it gets the cycling row color.
    /// </summary>
    public class RowItem : MonoBehaviour
    {
        public Image backGround;
    }
}
