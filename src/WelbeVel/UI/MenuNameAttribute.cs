using UnityEngine;

namespace WelbeVel.UI
{
    /// <summary>
    /// Marks a string field that holds the Name of one of MenuManager's menus.
    /// </summary>
    public class MenuNameAttribute : PropertyAttribute
    {
    }
}
