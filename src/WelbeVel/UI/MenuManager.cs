using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace WelbeVel.UI
{
    /// <summary>
    /// Opens and closes the menus listed in Menus. The menus it opens stack up: the one on top is
    /// the current menu, and closing it brings back the one below. A menu whose rect holds a
    /// MessageMenu serves the message boxes of that MessageMenu's type.
    /// </summary>
    public class MenuManager : MonoBehaviour
    {
        public static MenuManager Instance;

        public List<MenuInfo> Menus = new List<MenuInfo>();

        /// <summary>
        /// What happens to the current menu when another one opens.
        /// </summary>
        public CurrentWindowType CurrentWindowType;

        public event Action<MenuInfo> OnMenuChanged;

        private readonly List<int> _openOrder = new List<int>();
        private readonly List<MessageMenu> _messageMenus = new List<MessageMenu>();

        private int CurrentIndex
        {
            get { return _openOrder.Count > 0 ? _openOrder[_openOrder.Count - 1] : -1; }
        }

        /// <summary>
        /// Menus whose rect is active in the scene count as open, in list order.
        /// </summary>
        protected virtual void Awake()
        {
            Instance = this;

            for (int i = 0; i < Menus.Count; i++)
            {
                MenuInfo menu = Menus[i];
                if (menu.MenuRect == null)
                {
                    continue;
                }

                MessageMenu messageMenu = menu.MenuRect.GetComponent<MessageMenu>();
                if (messageMenu != null)
                {
                    messageMenu.MenuIndex = i;
                    _messageMenus.Add(messageMenu);
                }

                if (menu.MenuRect.gameObject.activeSelf)
                {
                    menu.MenuState = MenuState.Open;
                    _openOrder.Add(i);
                }
            }
        }

        #region Open and close
        /// <summary>
        /// closeCurrent closes the current menu, keepCurrent leaves it open under the new one;
        /// otherwise CurrentWindowType decides.
        /// </summary>
        public void OpenMenu(string name, bool closeCurrent, bool keepCurrent)
        {
            int index = Menus.FindIndex(m => m.Name == name);
            if (index < 0)
            {
                Debug.LogWarning("MenuManager: no menu named " + name);
                return;
            }

            OpenMenu(index, closeCurrent, keepCurrent);
        }

        /// <summary>
        /// For an inspector event, which passes one argument: CurrentWindowType decides.
        /// </summary>
        public void OpenMenu(string name)
        {
            OpenMenu(name, false, false);
        }

        public void OpenMenu(int index, bool closeCurrent, bool keepCurrent)
        {
            // Opening the current menu again changes nothing.
            if (index == CurrentIndex)
            {
                return;
            }

            // A covered menu moves to the top.
            _openOrder.Remove(index);

            CurrentWindowType windowType = closeCurrent ? CurrentWindowType.Close
                : keepCurrent ? CurrentWindowType.None : CurrentWindowType;

            switch (windowType)
            {
                case CurrentWindowType.Diasable:
                    if (CurrentIndex >= 0)
                    {
                        SetState(CurrentIndex, MenuState.Disable);
                    }
                    break;
                case CurrentWindowType.DiasableAll:
                    foreach (int open in _openOrder)
                    {
                        if (Menus[open].MenuState == MenuState.Open)
                        {
                            SetState(open, MenuState.Disable);
                        }
                    }
                    break;
                case CurrentWindowType.Close:
                    if (CurrentIndex >= 0)
                    {
                        int current = CurrentIndex;
                        _openOrder.RemoveAt(_openOrder.Count - 1);
                        SetState(current, MenuState.Close);
                    }
                    break;
                case CurrentWindowType.CloseAll:
                    int[] all = _openOrder.ToArray();
                    _openOrder.Clear();
                    foreach (int open in all)
                    {
                        SetState(open, MenuState.Close);
                    }
                    break;
            }

            _openOrder.Add(index);
            SetState(index, MenuState.Open);
            MenuChanged();
        }

        /// <summary>
        /// Closing a menu that is not shown does nothing. When the current menu closes, the one
        /// below it becomes current and opens again if it was disabled.
        /// </summary>
        public void CloseMenu(int index)
        {
            if (index < 0 || index >= Menus.Count || Menus[index].MenuState == MenuState.Close)
            {
                return;
            }

            bool wasCurrent = index == CurrentIndex;
            _openOrder.Remove(index);
            SetState(index, MenuState.Close);

            if (!wasCurrent)
            {
                return;
            }

            if (CurrentIndex >= 0)
            {
                if (Menus[CurrentIndex].MenuState == MenuState.Disable)
                {
                    SetState(CurrentIndex, MenuState.Open);
                }
                MenuChanged();
            }
            else
            {
                Time.timeScale = 1f;
            }
        }

        public void CloseMenu(string name)
        {
            CloseMenu(Menus.FindIndex(m => m.Name == name));
        }
        #endregion

        #region Message boxes
        public void MessageBox(string message, MessageType messageType, Action onConfirm = null, Action onCancel = null)
        {
            MessageBox(string.Empty, null, message, messageType, onConfirm, onCancel);
        }

        public void MessageBox(string message, Sprite sprite, MessageType messageType, Action onConfirm, Action onCancel)
        {
            MessageBox(string.Empty, sprite, message, messageType, onConfirm, onCancel);
        }

        /// <summary>
        /// Uses the MessageMenu of the given type, or the Default one when there is none. It opens
        /// over the current menu; a null sprite hides the menu's image.
        /// </summary>
        public void MessageBox(string title, Sprite sprite, string message, MessageType messageType, Action onConfirm, Action onCancel)
        {
            MessageMenu messageMenu = _messageMenus.Find(m => m.MessageType == messageType)
                ?? _messageMenus.Find(m => m.MessageType == MessageType.Default);
            if (messageMenu == null)
            {
                Debug.LogWarning("MenuManager: no message menu for " + messageType);
                return;
            }

            messageMenu.Titel = title;
            messageMenu.Message = message;
            if (messageMenu.Image != null)
            {
                messageMenu.Image.sprite = sprite;
                messageMenu.Image.gameObject.SetActive(sprite != null);
            }

            messageMenu.Initialize(onConfirm, onCancel);
            OpenMenu(messageMenu.MenuIndex, false, true);
        }
        #endregion

        /// <summary>
        /// Shows or hides the menu's rect and tells its events and its IMenuOpen, IMenuDisable or
        /// IMenuClose components.
        /// </summary>
        private void SetState(int index, MenuState state)
        {
            MenuInfo menu = Menus[index];
            menu.MenuState = state;

            if (menu.MenuRect != null && state == MenuState.Open)
            {
                menu.MenuRect.gameObject.SetActive(true);
            }

            switch (state)
            {
                case MenuState.Open:
                    Raise(menu.MenuOpen);
                    foreach (IMenuOpen handler in Handlers<IMenuOpen>(menu))
                    {
                        handler.MenuOpen();
                    }
                    break;
                case MenuState.Disable:
                    Raise(menu.MenuDisable);
                    foreach (IMenuDisable handler in Handlers<IMenuDisable>(menu))
                    {
                        handler.MenuDisable();
                    }
                    break;
                case MenuState.Close:
                    Raise(menu.MenuClosed);
                    foreach (IMenuClose handler in Handlers<IMenuClose>(menu))
                    {
                        handler.MenuClose();
                    }
                    break;
            }

            if (menu.MenuRect != null && state != MenuState.Open)
            {
                menu.MenuRect.gameObject.SetActive(false);
            }
        }

        private static T[] Handlers<T>(MenuInfo menu)
        {
            return menu.MenuRect != null ? menu.MenuRect.GetComponentsInChildren<T>(true) : new T[0];
        }

        private static void Raise(UnityEvent menuEvent)
        {
            if (menuEvent != null)
            {
                menuEvent.Invoke();
            }
        }

        /// <summary>
        /// The current menu sets the time scale, e.g. 0 for a pause menu.
        /// </summary>
        private void MenuChanged()
        {
            MenuInfo current = Menus[CurrentIndex];
            Time.timeScale = current.TimeScale;

            if (OnMenuChanged != null)
            {
                OnMenuChanged(current);
            }
        }
    }
}
