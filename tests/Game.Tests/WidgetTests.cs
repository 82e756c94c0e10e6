/*
 * Tests for the UI widgets: button, switch menu, toggle group, slider, row helper and rotator.
 * Each test builds components through Make from EngineTest, drives them by calling pointer
 * handlers or Engine.Frame directly, and then asserts on state and on recorded callbacks.
 * NotingBehaviour records each call a button forwards to it, so its log gives both which events
 * reach a behaviour and their order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelbeVel.UI;
using Xunit;

namespace Game.Tests
{
    public class WidgetTests : EngineTest
    {
        /// <summary>A button look, as a scene's behaviours are: it notes what its button tells it.</summary>
        public class NotingBehaviour : ButtonBehaviour
        {
            /// <summary>
            /// Holds one entry per forwarded call, in arrival order, so a test can compare the
            /// whole sequence as one joined string.
            /// </summary>
            public readonly List<string> Log = new List<string>();

            public override void Ini()
            {
                Log.Add("Ini");
            }

            public override void OnSelected()
            {
                // Reads the button's state at the time of the call, so the entry shows the value
                // the button already holds rather than the event that caused it.
                Log.Add("Selected " + UIButton.Selected);
            }

            public override void OnInteractable(bool value)
            {
                Log.Add("Interactable " + value);
            }

            public override void OnPointerClick(PointerEventData eventData)
            {
                Log.Add("Click");
            }

            public override void OnPointerDown(PointerEventData eventData)
            {
                Log.Add("Down");
            }
        }

        /// <summary>
        /// Buttons are named by index, for example "Button 0" to "Button 2" for a count of 3; the
        /// array order sets each button's index in a group.
        /// </summary>
        private static UIButton[] Buttons(int count)
        {
            var buttons = new UIButton[count];
            for (int i = 0; i < count; i++)
            {
                buttons[i] = Make<UIButton>("Button " + i);
            }
            return buttons;
        }

        private static void Click(UIButton button)
        {
            // Each click gets a fresh PointerEventData with default fields, so no position or
            // button data reaches the handler.
            button.OnPointerClick(new PointerEventData());
        }

        [Fact]
        public void FooterButtonsSwitchThePages()
        {
            UIButton[] buttons = Buttons(3);
            var pages = new RectTransform[3];
            for (int i = 0; i < 3; i++)
            {
                // New GameObjects start active, so the final assert shows that the menu
                // deactivated pages 0 and 1 and left page 2 on.
                pages[i] = new GameObject("Page " + i).AddComponent<RectTransform>();
            }
            UISwitchMenu footer = Make<UISwitchMenu>(setup: m => { m.UIButtons = buttons; m.Menus = pages; });

            Click(buttons[2]);

            Assert.Equal(2, footer.SeletedIndex);
            Assert.True(buttons[2].Selected);
            Assert.False(buttons[0].Selected);
            Assert.Same(pages[2], footer.CurrentMenu);
            Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(pages, p => p.gameObject.activeSelf));
        }

        [Fact]
        public void ButtonForwardsOnlyTheEventsItsBehavioursTakeAndClicksOnlyWhileInteractable()
        {
            NotingBehaviour behaviour = null;
            int clicks = 0;
            UIButton button = Make<UIButton>(setup: b =>
            {
                // The Image is added before the behaviour, and the last assert expects the
                // behaviour to take it as its Graphic.
                b.gameObject.AddComponent<Image>();
                behaviour = b.gameObject.AddComponent<NotingBehaviour>();
                // With pointer-down forwarding turned off, the OnPointerDown call below adds no
                // "Down" entry to the expected log.
                behaviour.advancedSettings.UsePointerDown = false;
                b.buttonBehaviours.Add(behaviour);
                b.toggle = true;
                b.onClick.AddListener(() => clicks++);
            });

            button.OnPointerDown();
            Click(button);
            button.Interactable = false;
            // The behaviour still logs this second click, but the click counter stays at 1,
            // because onClick fires only while the button is interactable.
            Click(button);

            // By the time the second Click is logged, "Selected False" has already been recorded
            // after "Interactable False".
            Assert.Equal("Ini|Interactable True|Selected True|Click|Interactable False|Selected False|Click", string.Join("|", behaviour.Log));
            Assert.Equal(1, clicks);
            Assert.Same(button, behaviour.UIButton);
            Assert.Same(button.GetComponent<Image>(), behaviour.Graphic);
        }

        [Fact]
        public void DestroyingTheButtonDestroysItsBehaviours()
        {
            NotingBehaviour behaviour = null;
            UIButton button = Make<UIButton>(setup: b =>
            {
                behaviour = new GameObject("Look").AddComponent<NotingBehaviour>();
                b.buttonBehaviours.Add(behaviour);
            });

            Object.DestroyImmediate(button);
            // A frame is run so that the behaviour's own destruction can take effect before the
            // check.
            Engine.Frame(0.02f);

            // The check uses == instead of Assert.Null because Unity's overloaded equality reports
            // a destroyed object as null while the C# reference is still set.
            Assert.True(behaviour == null);
        }

        [Fact]
        public void ToggleGroupStepsAroundOnlyWhenItMayLoop()
        {
            UIButton[] buttons = Buttons(3);
            UIButton next = Make<UIButton>("Next");
            UIButton previous = Make<UIButton>("Previous");
            UIToggleGroup group = Make<UIToggleGroup>(setup: g => { g.UIButtons = buttons; g.NextButton = next; g.PreviousButton = previous; });

            // With nothing selected, Previous wraps to the last index, 2. Next from 2 then wraps
            // to 0.
            Click(previous);
            Assert.Equal(2, group.SeletedIndex);
            Click(next);
            Assert.Equal(0, group.SeletedIndex);

            // Once looping is off, each end acts as a wall: Previous at 0 stays at 0, and Next at
            // 2 stays at 2.
            group.CanLoop = false;
            Click(previous);
            Assert.Equal(0, group.SeletedIndex);
            group.SetSelection(2);
            Click(next);
            Assert.Equal(2, group.SeletedIndex);
            Assert.Same(buttons[2], group.SeletedButton);
        }

        [Fact]
        public void ClickingTheSelectedButtonSwitchesItOffOnlyWhenAllowed()
        {
            UIButton[] buttons = Buttons(2);
            var reported = new List<int>();
            UIToggleGroup group = Make<UIToggleGroup>(setup: g => { g.UIButtons = buttons; g.OnSeleted = reported.Add; });

            Click(buttons[1]);
            // A second click on the selected button leaves index 1 selected while switch-off is
            // not allowed.
            Click(buttons[1]);
            Assert.Equal(1, group.SeletedIndex);

            group.AllowSwitchOff = true;
            Click(buttons[1]);

            Assert.Equal(-1, group.SeletedIndex);
            Assert.False(buttons[1].Selected);
            // All three clicks report index 1, including the one that switches the button off, so
            // the callback receives the clicked index and not the resulting -1.
            Assert.Equal(new[] { 1, 1, 1 }, reported);
        }

        [Fact]
        public void SliderRaisesItsDragEventsAndReportsOnlyTheSnappedValueWhenTheDragEnds()
        {
            var values = new List<float>();
            var log = new List<string>();
            UISlider slider = Make<UISlider>(setup: s =>
            {
                s.gameObject.AddComponent<RectTransform>();
                s.maxValue = 5f;
                s.onValueChanged.AddListener(values.Add);
                s.onBeginDrag.AddListener(e => log.Add("begin"));
                s.onDrag.AddListener(e => log.Add("drag"));
                s.onEndDrag.AddListener(e => log.Add("end"));
            });

            slider.OnBeginDrag(new PointerEventData());
            slider.OnDrag(new PointerEventData { position = new Vector2(2f, 0f) });
            // While the drag is in progress the value is unsnapped, here 2.6. Ending the drag
            // rounds it to 3, and only that 3 reaches onValueChanged.
            Assert.Equal(2.6f, slider.value, 3);
            slider.OnEndDrag(new PointerEventData());

            Assert.Equal(3f, slider.value);
            Assert.Equal(new[] { 3f }, values);
            Assert.Equal(new[] { "begin", "drag", "end" }, log);
        }

        [Fact]
        public void RowsStackUnderEachOtherWithCyclingColours()
        {
            RowItem template = Make<RowItem>("Row", r =>
            {
                r.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(200f, 40f);
                r.backGround = r.gameObject.AddComponent<Image>();
            });
            ScrollRect scroll = Make<ScrollRect>(setup: s => s.content = new GameObject("Content").AddComponent<RectTransform>());
            var colours = new[] { Color.red, Color.blue };

            List<RowItem> rows = RowHelper.CreateRows(template, 3, scroll, colours);
            // This asks for index 4 with only three rows present, so rows 3 and 4 are created and
            // appended to the same list.
            RowItem fifth = RowHelper.CreateRowsIfNotExist(template, ref rows, 4, scroll, colours);

            Assert.Equal(5, rows.Count);
            Assert.Same(rows[4], fifth);
            // The content height is five rows of 40, which gives 200.
            Assert.Equal(new Vector2(0f, 200f), scroll.content.sizeDelta);
            Assert.Equal(new Vector2(0f, -100f), rows[2].GetComponent<RectTransform>().anchoredPosition);
            // Colours cycle by row index: row 3 takes colours[3 % 2], which is blue.
            Assert.Equal(Color.blue, rows[3].backGround.color);
            Assert.Same(scroll.content, rows[3].transform.parent);
        }

        [Fact]
        public void RotatorTurnsByItsSpeedEveryFrameWhateverTheFrameTime()
        {
            UIRotate rotate = Make<UIRotate>(setup: r => r.speed = new Vector3(0f, 0f, 10f));

            Engine.Frame(0.01f);
            Engine.Frame(0.5f);

            // Two frames of very different lengths each add the full 10 degrees, so the total is
            // 20 and the rotation does not depend on frame time.
            Assert.Equal(20f, rotate.transform.eulerAngles.z, 3);
        }
    }
}
