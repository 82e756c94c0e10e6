/*
 * Xunit tests for menu switching, message boxes, the device back button, the rate-me prompt and
 * the more-games link. Every menu, button and manager is built in code. The helpers below make
 * RectTransforms that start shown or hidden and wrap them in MenuInfo records. They add
 * MessageMenu parts with one confirm and one cancel button and hand the records to a MenuManager
 * created through Make. Press and Click stand in for the player. Each test steps the engine with
 * Engine.Frame and Engine.Run and then checks active flags, Time.timeScale, the order of events or
 * the URL last opened.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelbeVel.MoreGames;
using WelbeVel.Rateme;
using WelbeVel.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The class keeps no fields of its own, but static values such as Application.QuitRequested
    /// and Time.timeScale outlive a single test, so tests that read them set or check them
    /// themselves.
    /// </summary>
    public class MenuTests : EngineTest
    {
        /// <summary>Sets a private serialized field, as the inspector does.</summary>
        private static void SetField(object target, string field, object value)
        {
            // GetField only finds a non-public field declared on the runtime type itself, by its
            // exact name. A misspelt name returns null, and the SetValue call then throws, failing
            // the test.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// The new object is parented under the box, but it keeps its own active flag, which is
        /// what the image assertions read through activeSelf.
        /// </summary>
        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.AddComponent<T>();
        }

        /// <summary>
        /// The active flag is set before the RectTransform is added; the tests pass true only for
        /// Main, the menu showing at start.
        /// </summary>
        private static RectTransform Rect(string name, bool shown)
        {
            var go = new GameObject(name);
            go.SetActive(shown);
            return go.AddComponent<RectTransform>();
        }

        private static MenuInfo Menu(string name, RectTransform rect, float timeScale = 1f)
        {
            // Id is the lower-cased name, so Menu("Main", ...) gets Id "main", the value the back
            // button's _enableAtID is set to. The three events are created fresh so tests can add
            // listeners straight away. Pause passes a time scale of 0.
            return new MenuInfo
            {
                Id = name.ToLower(), Name = name, MenuRect = rect, TimeScale = timeScale,
                MenuOpen = new UnityEvent(), MenuDisable = new UnityEvent(), MenuClosed = new UnityEvent()
            };
        }

        /// <summary>A hidden message box prefab with title, message, image, one confirm and one cancel button.</summary>
        private static MenuInfo MessageBox(MessageType type)
        {
            // The box starts inactive; tests tell whether a message is showing by reading
            // activeSelf on this object.
            RectTransform rect = Rect(type + " box", false);
            MessageMenu box = rect.gameObject.AddComponent<MessageMenu>();
            box.MessageType = type;
            box.TitelText = Child<Text>(rect.gameObject, "Title");
            box.Text = Child<Text>(rect.gameObject, "Message");
            box.Image = Child<Image>(rect.gameObject, "Image");
            // Single-element arrays, since the tests only ever press index 0 of each.
            box.ConfirmButton = new[] { Child<UIButton>(rect.gameObject, "Confirm") };
            box.CancelButton = new[] { Child<UIButton>(rect.gameObject, "Cancel") };
            // The menu name comes from the enum's ToString, so MessageType.Ok gives "Ok", which
            // Box later looks up by name.
            return Menu(type.ToString(), rect);
        }

        private static MenuManager Menus(params MenuInfo[] menus)
        {
            return Make<MenuManager>("Menus", m => m.Menus.AddRange(menus));
        }

        private static MessageMenu Box(MenuManager manager, string name)
        {
            // Finds the menu by its display name, not by its lower-cased Id, and returns the
            // MessageMenu on its rect.
            return manager.Menus.Find(m => m.Name == name).MenuRect.GetComponent<MessageMenu>();
        }

        private static void Click(UIButton button)
        {
            // Calls the click handler directly with a bare PointerEventData, so no raycast or
            // event system routes the click.
            button.OnPointerClick(new PointerEventData());
        }

        private static void Press(KeyCode key)
        {
            // The key is held for one 0.02 s frame and released on the next, so each Press
            // advances game time by 0.04 s.
            Input.SetKey(key, true);
            Engine.Frame(0.02f);
            Input.SetKey(key, false);
            Engine.Frame(0.02f);
        }

        [Fact]
        public void BackOnTheMainMenuAsksToQuitWithNoShowingMoreGames()
        {
            // QuitRequested is static, so it is cleared first; a quit left over from another test
            // would otherwise satisfy the last assertion.
            Application.QuitRequested = false;
            QuitGamePopupHandler quit = Make<QuitGamePopupHandler>();
            // Only the URL is set here; the assertion after cancelling expects cancelling the quit
            // prompt to open this page.
            Make<MoreGamesManager>(setup: m => m.MoreGamesUrl = "https://example.com/more");
            MenuManager manager = Make<MenuManager>("Menus", m =>
            {
                m.Menus.Add(Menu("Main", Rect("Main", true)));
                m.Menus.Add(MessageBox(MessageType.Default));
                // The back button sits on the menu manager's own object and is told to answer only
                // while the menu with Id "main" is current.
                DeviceBackButton back = m.gameObject.AddComponent<DeviceBackButton>();
                SetField(back, "_enableAtID", "main");
                // The only box in this manager is the Default one, and the test expects the quit
                // prompt to appear in it.
                back.OnBackButtonPressed.AddListener(quit.Show);
            });
            MessageMenu box = Box(manager, "Default");

            Press(KeyCode.Escape);
            Assert.True(box.gameObject.activeSelf);
            Assert.Equal("Do you want to quit the game?", box.Message);
            Click(box.CancelButton[0]);
            Assert.False(box.gameObject.activeSelf);
            // Cancelling closes the box and opens the more-games page as well.
            Assert.Equal("https://example.com/more", Application.LastOpenedUrl);

            // After the box closes the back button waits before answering again, so 0.3 s passes
            // before the second Escape.
            Engine.Run(0.3f);
            Press(KeyCode.Escape);
            Click(box.ConfirmButton[0]);
            Assert.True(Application.QuitRequested);
        }

        [Fact]
        public void OpeningAMenuDisablesTheCurrentOneUntilItCloses()
        {
            MenuInfo main = Menu("Main", Rect("Main", true));
            // Pause carries a time scale of 0: opening it is expected to set Time.timeScale to 0,
            // and closing it brings back Main's 1.
            MenuInfo pause = Menu("Pause", Rect("Pause", false), 0f);
            MenuManager manager = Menus(main, pause);
            var log = new List<string>();
            // OnMenuChanged is a C# event, and it logs into the same list as the UnityEvents, so
            // the joined log shows their relative order.
            manager.OnMenuChanged += m => log.Add("Changed " + m.Name);
            main.MenuDisable.AddListener(() => log.Add("Main disabled"));
            main.MenuOpen.AddListener(() => log.Add("Main open"));

            HudEvents hud = Make<HudEvents>();
            // The HUD pause button is wired to open Pause the way a scene would, and
            // PauseButtonPressed invokes that listener.
            hud.OnPauseButtonPressed.AddListener(() => manager.OpenMenu("Pause"));
            hud.PauseButtonPressed();
            Assert.Equal(0f, Time.timeScale);
            Assert.False(main.MenuRect.gameObject.activeSelf);
            Assert.Equal(MenuState.Disable, main.MenuState);

            // CloseMenu here takes an int where other tests pass a name; Pause sits at index 1 of
            // the list given to Menus.
            manager.CloseMenu(1);

            // Main is disabled before the change to Pause is announced, and on closing Main's open
            // event fires before the change back to Main.
            Assert.Equal("Main disabled|Changed Pause|Main open|Changed Main", string.Join("|", log));
            Assert.True(main.MenuRect.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void AMenuClosedOnOpenDoesNotComeBack()
        {
            MenuInfo main = Menu("Main", Rect("Main", true));
            MenuInfo settings = Menu("Settings", Rect("Settings", false));
            MenuManager manager = Menus(main, settings);
            int closed = 0, changes = 0;
            main.MenuClosed.AddListener(() => closed++);
            manager.OnMenuChanged += m => changes++;

            // With the arguments true and false, Main is expected to be closed rather than
            // disabled, so closing Settings has nothing to return to.
            manager.OpenMenu("Settings", true, false);
            manager.CloseMenu("Settings");
            manager.CloseMenu("Settings");

            Assert.Equal(1, closed);
            // changes is 1, from opening Settings; neither close announces a change because Main
            // is not brought back, and the second close of an already closed menu fires nothing.
            Assert.Equal(1, changes);
            Assert.Equal(MenuState.Close, main.MenuState);
            Assert.False(main.MenuRect.gameObject.activeSelf);
        }

        [Fact]
        public void MessageBoxUsesTheMenuOfItsTypeOrElseTheDefaultOne()
        {
            var sprite = new Sprite();
            MenuManager manager = Menus(Menu("Main", Rect("Main", true)), MessageBox(MessageType.Default), MessageBox(MessageType.Ok));
            // The sprite is handed to TestPopup, and pressing A is expected to show "Hello World!"
            // in the Ok box with this sprite and its image child shown.
            TestPopup popup = Make<TestPopup>(setup: p => p.sprite = sprite);
            MessageMenu ok = Box(manager, "Ok");
            MessageMenu fallback = Box(manager, "Default");

            Press(KeyCode.A);
            Assert.True(ok.gameObject.activeSelf);
            Assert.Equal("Hello World!", ok.Message);
            Assert.Same(sprite, ok.Image.sprite);
            Assert.True(ok.Image.gameObject.activeSelf);

            // This manager has no YESNO box, so the Default box is expected to take the message;
            // its image child stays hidden.
            manager.MessageBox("Title", null, "Sure?", MessageType.YESNO, null, null);
            Assert.True(fallback.gameObject.activeSelf);
            Assert.Equal("Title", fallback.Titel);
            Assert.False(fallback.Image.gameObject.activeSelf);
        }

        [Fact]
        public void MessageBoxRunsOnlyTheCallbacksOfTheCallThatShowedIt()
        {
            MenuManager manager = Menus(Menu("Main", Rect("Main", true)), MessageBox(MessageType.Default));
            MessageMenu box = Box(manager, "Default");
            var log = new List<string>();
            int changes = 0;
            manager.OnMenuChanged += m => changes++;

            // Both calls reuse the one Default box, and the first call's yes and the second call's
            // absent no callback must never run.
            manager.MessageBox("First", MessageType.Default, () => log.Add("first yes"), () => log.Add("first no"));
            Click(box.CancelButton[0]);
            manager.MessageBox("Second", MessageType.Default, () => log.Add("second yes"));
            Click(box.ConfirmButton[0]);

            Assert.Equal(new[] { "first no", "second yes" }, log);
            // 4 is two opens and two closes, since each message box showing and each closing
            // announces a menu change.
            Assert.Equal(4, changes);
            Assert.False(box.gameObject.activeSelf);
        }

        [Fact]
        public void BackAnswersOnlyOnItsMenuAndOnlyAfterTheDelay()
        {
            int backs = 0;
            MenuManager manager = Make<MenuManager>("Menus", m =>
            {
                m.Menus.Add(Menu("Main", Rect("Main", true)));
                m.Menus.Add(Menu("Settings", Rect("Settings", false)));
                DeviceBackButton back = m.gameObject.AddComponent<DeviceBackButton>();
                // The back button answers only while Main, Id "main", is current.
                SetField(back, "_enableAtID", "main");
                back.OnBackButtonPressed.AddListener(() => backs++);
            });

            manager.OpenMenu("Settings", false, false);
            // Settings is current, so this Escape is ignored.
            Press(KeyCode.Escape);
            manager.CloseMenu("Settings");
            // Main is current again, but the delay after its return has not passed, so this Escape
            // is ignored too.
            Press(KeyCode.Escape);
            Assert.Equal(0, backs);

            // 0.2 s of waiting plus the 0.04 s from the earlier press is enough for the back
            // button to answer on Main.
            Engine.Run(0.2f);
            Press(KeyCode.Escape);
            Assert.Equal(1, backs);

            // Another menu opened within the delay drops the pending enable.
            manager.OpenMenu("Settings", false, false);
            manager.CloseMenu("Settings");
            manager.OpenMenu("Settings", false, false);
            // Settings is still open when the 0.3 s run ends, so Escape is ignored and backs stays
            // at 1.
            Engine.Run(0.3f);
            Press(KeyCode.Escape);
            Assert.Equal(1, backs);
        }

        [Fact]
        public void RateMeAsksOnceTheStartMissionIsReachedAndRatingOpensTheStore()
        {
            MenuManager manager = Menus(Menu("Main", Rect("Main", true)), MessageBox(MessageType.Rate));
            Make<RatemeHandler>(setup: r => r.StoreUrl = "https://example.com/store");
            RateMeController rateMe = Make<RateMeController>(setup: r =>
            {
                // Both fields are private, so they are set through reflection: the prompt starts
                // at "Mission 3" and uses a count of 3.
                SetField(r, "_startsAfterMission", "Mission 3");
                SetField(r, "_showsAfterAmount", 3);
            });
            MessageMenu box = Box(manager, "Rate");

            rateMe.SetCurrentMission("Mission 2");
            // Before the start mission is reached, Show leaves the Rate box hidden.
            rateMe.Show();
            Assert.False(box.gameObject.activeSelf);

            rateMe.SetCurrentMission("Mission 3");
            rateMe.Show();
            // Confirming on the Rate box is expected to open the store URL set on RatemeHandler.
            Click(box.ConfirmButton[0]);
            Assert.Equal("https://example.com/store", Application.LastOpenedUrl);
        }

        [Fact]
        public void RateMeAsksAgainEveryThirdTimeEvenAfterOtherMissions()
        {
            MenuManager manager = Menus(Menu("Main", Rect("Main", true)), MessageBox(MessageType.Rate));
            RateMeController rateMe = Make<RateMeController>(setup: r =>
            {
                SetField(r, "_startsAfterMission", "Mission 3");
                SetField(r, "_showsAfterAmount", 3);
            });
            var asked = new List<int>();
            int show = 0;
            // Each time the Rate menu becomes current, the listener records the loop counter and
            // closes the box at once, so the next Show is not blocked by an open box.
            manager.OnMenuChanged += m =>
            {
                if (m.Name == "Rate")
                {
                    asked.Add(show);
                    manager.CloseMenu("Rate");
                }
            };

            rateMe.SetCurrentMission("Mission 3");
            // There are seven shows, the first at Mission 3 and the rest at Mission 5. Prompts are
            // expected at shows 1, 4 and 7, every third counting from the first, so moving on to a
            // later mission neither resets nor stops the count.
            for (show = 1; show <= 7; show++)
            {
                rateMe.Show();
                rateMe.SetCurrentMission("Mission 5");
            }

            Assert.Equal(new[] { 1, 4, 7 }, asked);
        }

        [Fact]
        public void MoreGamesButtonOpensTheMoreGamesPage()
        {
            Make<MoreGamesManager>(setup: m => m.MoreGamesUrl = "https://example.com/games");
            // MoreGamesButton is added to the same object as a plain Button; clicking the Button
            // is expected to open the URL held by MoreGamesManager.
            Button button = Make<Button>(setup: b => b.gameObject.AddComponent<MoreGamesButton>());

            button.OnPointerClick(new PointerEventData());

            Assert.Equal("https://example.com/games", Application.LastOpenedUrl);
        }
    }
}
