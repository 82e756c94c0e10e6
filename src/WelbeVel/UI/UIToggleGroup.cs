/*
 * Keeps one of several UIButtons selected, like radio buttons, with optional Next and Previous
 * buttons that step through them. Awake turns off each button's own toggling, wires each click to
 * ButtonOnClick with its index and applies the serialized starting index. Every selection change
 * goes through SetSelection, which stores the index, marks only the matching button Selected and
 * remembers it as SeletedButton. Subclasses override SetSelection and MaxSelection to drive extra
 * content. An index of -1 means nothing is selected.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace WelbeVel.UI
{
    public class UIToggleGroup : MonoBehaviour
    {
        [Header("Buttons")]
        public UIButton[] UIButtons;

        // for Navigation span to next after last and to last from first
        [Space]
        public UIButton NextButton;
        public UIButton PreviousButton;

        public bool AllowSwitchOff;

        [Header("Settings")]
        [SerializeField]
        protected int seletedIndex = -1;

        public bool CanLoop = true;

        [HideInInspector]
        public UIButton SeletedButton;

        /// <summary>
        /// Called after each click with the clicked index, even when AllowSwitchOff has just turned
        /// the selection off.
        /// </summary>
        public Action<int> OnSeleted;

        #region Properties
        public virtual int SeletedIndex
        {
            get { return seletedIndex; }
            set
            {
                // Skips SetSelection when the value is unchanged, so a repeat click on the same
                // index does not reapply it.
                if (SeletedIndex != value)
                {
                    SetSelection(value);
                }
            }
        }

        protected virtual int MaxSelection
        {
            get { return UIButtons != null ? UIButtons.Length : 0; }
        }
        #endregion

        protected virtual void Awake()
        {
            if (UIButtons != null)
            {
                for (int i = 0; i < UIButtons.Length; i++)
                {
                    var uiButton = UIButtons[i];

                    if (uiButton == null)
                    {
                        continue;
                    }

                    uiButton.toggle = false;
                    // Copies the loop variable so each listener keeps its own index rather than
                    // the shared final value.
                    int tempIndex = i;

                    uiButton.onClick.AddListener(delegate
                    {
                        ButtonOnClick(tempIndex);
                    });
                }

                // Runs after the wiring so the first highlight matches seletedIndex.
                SetSelection(SeletedIndex);
            }

            if (NextButton != null)
            {
                NextButton.onClick.AddListener(Next);
            }

            if (PreviousButton != null)
            {
                PreviousButton.onClick.AddListener(Previous);
            }
        }
        /// <summary>
        /// Button method
        /// </summary>
        /// <param name="index"></param>
        protected virtual void ButtonOnClick(int index)
        {
            // A click on the already selected button with AllowSwitchOff set yields -1 and clears
            // the selection.
            SeletedIndex = AllowSwitchOff && seletedIndex == index ? -1 : index;

            if (OnSeleted != null)
            {
                OnSeleted(index);
            }
        }

        /// <summary>
        /// select ui element by int for external invokation
        /// </summary>
        /// <param name="index"></param>
        public virtual void SetSelection(int index)
        {
            seletedIndex = index;

            if (UIButtons == null)
            {
                return;
            }

            for (int i = 0; i < UIButtons.Length; i++)
            {
                var uiButton = UIButtons[i];
                if (uiButton == null)
                {
                    continue;
                }

                uiButton.Selected = i == index;
            }

            // For -1 or an out-of-range index, every button is unselected but SeletedButton keeps
            // its previous value.
            if (index >= 0 && index < UIButtons.Length)
            {
                SeletedButton = UIButtons[index];
            }
        }

        /// <summary>
        /// For swip switching menus (Footer) or render next button
        /// </summary>
        public virtual void Next()
        {
            // With 3 buttons: from -1 it goes to 0; from 2 the test 3 < 3 fails, so it wraps to 0
            // with CanLoop and stays at 2 otherwise.
            if (seletedIndex + 1 < MaxSelection)
            {
                SetSelection(seletedIndex + 1);
            }
            else if (CanLoop)
            {
                SetSelection(0);
            }
        }

        /// <summary>
        /// For swip switching menus (Header) or render previous button
        /// </summary>
        public virtual void Previous()
        {
            // From 0 or -1 it wraps to MaxSelection - 1 when CanLoop is set; with no buttons that
            // gives -1.
            if (seletedIndex - 1 >= 0)
            {
                SetSelection(seletedIndex - 1);
            }
            else if (CanLoop)
            {
                SetSelection(MaxSelection - 1);
            }
        }
    }
}
