/*
 * A message box component that shows a title and text and closes itself through MenuManager when a
 * confirm or cancel button is pressed. Initialize stores the caller's callbacks inside two
 * reusable UnityEvents. On the first call, it also wires every confirm and cancel UIButton to
 * invoke the matching event, clear both events and close the menu at MenuIndex. Later Initialize
 * calls only swap the callbacks, because the button listeners keep pointing at the same event
 * objects. ConfirmButtonClick and CancelButtonClick offer the same invoke-and-close path for
 * editor wiring, but do not clear the events.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace WelbeVel.UI
{
    public class MessageMenu : MonoBehaviour
    {
        #region Variebles
        public Text TitelText;
        public Text Text;
        /// <summary>
        /// Shows the message box's sprite; hidden when the box has none.
        /// </summary>
        public Image Image;
        public UIButton[] ConfirmButton;
        public UIButton[] CancelButton;

        public MessageType MessageType;

        // for the Imutable Methoden
        [HideInInspector]
        public int MenuIndex = -1;
        /// <summary>
        /// Both events are null until the first Initialize creates them, and the button listeners
        /// capture these exact instances.
        /// </summary>
        protected UnityEvent OnConformClick;
        protected UnityEvent OnCancelClick;
        #endregion //Variebles

        #region Properties
        /// <summary>
        /// Backed by TitelText: with no text component, the getter returns an empty string and the
        /// setter does nothing.
        /// </summary>
        public virtual string Titel {
            get
            {
                if (TitelText == null)
                {
                    return string.Empty;
                }
                return TitelText.text;
            }

            set
            {
                if (TitelText == null)
                {
                    return;
                }

                TitelText.text = value;
            }
        }

        /// <summary>
        /// Same null handling as Titel, backed by the Text component.
        /// </summary>
        public virtual string Message {
            get
            {
                if (Text == null)
                {
                    return string.Empty;
                }
                return Text.text;
            }

            set
            {
                if (Text == null)
                {
                    return;
                }

                Text.text = value;
            }
        }
        #endregion //Properties

        // fox setting Mutable Methodes from editor
        public virtual void ConfirmButtonClick()
        {
            // This path does not clear the events, so the same callbacks fire again if it runs
            // twice before the next Initialize.
            if (OnConformClick != null)
            {
                OnConformClick.Invoke();
            }

            MenuManager.Instance.CloseMenu(MenuIndex);
        }

        // fox setting Mutable Methodes from editor
        public virtual void CancelButtonClick()
        {
            if (OnCancelClick != null)
            {
                OnCancelClick.Invoke();
            }

            MenuManager.Instance.CloseMenu(MenuIndex);
        }

        #region ButtonPressInit
        /// <summary>
        /// Adds one listener per non-null button; the lambda captures this OnClick instance, so a
        /// later new event assigned to the field would not reach these buttons.
        /// </summary>
        protected virtual void ButtonCallBack(UIButton[] buttons, UnityEvent OnClick)
        {
            if (buttons == null)
            {
                return;
            }

            foreach (var button in buttons)
            {
                if (button == null)
                {
                    continue;
                }

                button.onClick.AddListener(delegate
                {
                    if (OnClick != null)
                    {
                        OnClick.Invoke();
                    }

                    // Clearing after the invoke drops the callbacks, so a later click without a
                    // new Initialize only closes the menu.
                    ClearEvents();
                    MenuManager.Instance.CloseMenu(MenuIndex);
                });
            }
        }

        /// <summary>
        /// Removes listeners but keeps the event objects, so the button wiring made in
        /// ButtonCallBack stays valid.
        /// </summary>
        protected virtual void ClearEvents()
        {
            if (OnConformClick != null)
            {
                OnConformClick.RemoveAllListeners();
            }

            if (OnCancelClick != null)
            {
                OnCancelClick.RemoveAllListeners();
            }
        }
        #endregion //ButtonPressInit

        #region Initialize
        public virtual void Initialize(Action onConformClick, Action onCancelClick)
        {
            // Clearing first means each Initialize leaves exactly one listener on each event.
            ClearEvents();
            // The buttons' listeners run these reused events, so they are added on the first
            // Initialize only.
            bool isFirstInitialize = OnConformClick == null;
            OnConformClick = OnConformClick ?? new UnityEvent();
            OnCancelClick = OnCancelClick ?? new UnityEvent();

            // Null callbacks are allowed; the wrapper skips them, and a button press still closes
            // the menu.
            OnConformClick.AddListener(delegate {
                if (onConformClick != null)
                {
                    onConformClick();
                }
            });


            OnCancelClick.AddListener(delegate {
                if (onCancelClick != null)
                {
                    onCancelClick();
                }
            });


            if (isFirstInitialize)
            {
                ButtonCallBack(ConfirmButton, OnConformClick);
                ButtonCallBack(CancelButton, OnCancelClick);
            }
        }

        #endregion
    }
}
