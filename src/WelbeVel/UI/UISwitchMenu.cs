/*
 * A toggle group that also shows one menu panel per button: selecting index i activates Menus[i],
 * hides the rest and records it as CurrentMenu.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace WelbeVel.UI
{
    public class UISwitchMenu : UIToggleGroup
    {
        [Header("Menus")]
        public RectTransform[] Menus;

        [HideInInspector]
        public RectTransform CurrentMenu;

        #region Properties
        /// <summary>
        /// Navigation stops at the shorter array; with 4 buttons and 3 menus, Next wraps from index
        /// 2 back to 0.
        /// </summary>
        protected override int MaxSelection
        {
            get
            {
                int btns = UIButtons.Length;
                int menus = Menus.Length;

                return btns < menus ? btns : menus;
            }
        }
        #endregion

        public override void SetSelection(int index)
        {
            base.SetSelection(index);

            if (Menus == null)
            {
                return;
            }

            for (int i = 0; i < Menus.Length; i++)
            {
                RectTransform menu = Menus[i];

                if (menu == null)
                {
                    continue;
                }

                menu.gameObject.SetActive(i == SeletedIndex);
            }

            // An out-of-range index such as -1 hides every menu but leaves CurrentMenu on the
            // previous panel.
            if (index >= 0 && index < Menus.Length)
            {
                CurrentMenu = Menus[index];
            }
        }
    }
}
