/*
 * Drives the menu scene's scripts the way the running game would, checking both what they show and
 * what they write to the save. Each test builds the scene objects it needs with the base class's
 * Make, filling serialized fields before activation. Saved writes a save and then clears the
 * game's static state, so what the menu shows has to come from the save rather than from memory.
 * Buttons are pressed by calling their pointer-click handler directly, and an open message is read
 * through the Shown property of the one shared message box.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelbeVel.ItemEditor;
using WelbeVel.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The menu scene: mission selection (J7), skipping by ad (J8), star barriers (J9), the garage (J10) and the
    /// bonus skin gift (J11). Each test is a fresh start of the game; the save it needs is written first and read
    /// back by the menu, as after a restart.
    /// </summary>
    public class MenuSceneTests : EngineTest
    {
        /// <summary>
        /// The single message box made by MessageBoxes; every message check reads it through Shown.
        /// </summary>
        private MessageMenu _box;
        /// <summary>
        /// The description view made by MissionMenu, kept so tests can read the text it received
        /// from the list's selection event.
        /// </summary>
        private MissionDescriptionView _view;

        public MenuSceneTests()
        {
            // Clears the static state before any test body runs, so a save left in memory by an
            // earlier test cannot leak into this one; the base constructor has already given the
            // test a fresh folder and engine.
            Restart();
        }

        #region Scene

        /// <summary>The game's static state starts empty, as after a restart of the app.</summary>
        private static void Restart()
        {
            foreach (Type type in new[] { typeof(ResourceDatabase), typeof(SaveSystem), typeof(MissionInfoHandler) })
            {
                // Const fields (IsLiteral) and readonly fields (IsInitOnly) are skipped because
                // reflection cannot set them; every other static field, public or private, is
                // cleared.
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                {
                    // Value types get their default through Activator, e.g. 0 for an int or false
                    // for a bool, while reference fields become null.
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
        }

        /// <summary>Writes a save through the game's SaveSystem, then restarts so the menu loads it.</summary>
        private static void Saved(Action write)
        {
            // Both systems are set up before write because the save calls go through them; Restart
            // then drops the in-memory copy, so only what was persisted reaches the test.
            ResourceDatabase.Init();
            SaveSystem.Init();
            write();
            Restart();
        }

        /// <summary>The game starts again and reads the save.</summary>
        private static void Reload()
        {
            // Unlike Saved, this sets the systems up again afterwards, so the test reads the save
            // as a restarted game would.
            Restart();
            ResourceDatabase.Init();
            SaveSystem.Init();
        }

        /// <summary>Sets a private serialized field, as the inspector does.</summary>
        private static void SetField(object target, string field, object value)
        {
            Type type = target.GetType();
            // GetField with NonPublic does not see private fields declared on a base class, so the
            // loop climbs the hierarchy until a type declares the field.
            while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static T Child<T>(Component parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.AddComponent<T>();
        }

        private static void Click(UIButton button)
        {
            // Calls the button's click handler directly with fresh event data, so no event system
            // or raycast is needed.
            button.OnPointerClick(new PointerEventData());
        }

        /// <summary>The menus with one message box, which serves every message type.</summary>
        private void MessageBoxes()
        {
            var boxObject = new GameObject("Message box");
            // The box stays inactive while its parts are attached; MenuManager gets one entry
            // named Message that points at its rect, with empty events.
            boxObject.SetActive(false);
            RectTransform rect = boxObject.AddComponent<RectTransform>();
            _box = boxObject.AddComponent<MessageMenu>();
            _box.Text = Child<Text>(rect, "Message");
            _box.Image = Child<Image>(rect, "Image");
            _box.ConfirmButton = new[] { Child<UIButton>(rect, "Confirm") };
            _box.CancelButton = new[] { Child<UIButton>(rect, "Cancel") };
            Make<MenuManager>("Menus", m => m.Menus.Add(new MenuInfo
            {
                Name = "Message", MenuRect = rect, MenuOpen = new UnityEvent(), MenuDisable = new UnityEvent(), MenuClosed = new UnityEvent()
            }));
        }

        private string Shown
        {
            // Reads null while the box is hidden, so Assert.Null(Shown) checks that no message is
            // open and a string check names the message shown.
            get { return _box.gameObject.activeSelf ? _box.Message : null; }
        }

        private static MissionSelectionButton MissionButton(int i)
        {
            // Each mission button gets a UIButton for clicks, plus name label, selection, lock and
            // image children and three star images, all set before the button activates.
            return Make<MissionSelectionButton>("Mission button " + i, b =>
            {
                b.gameObject.AddComponent<UIButton>();
                b.MissionNameLabel = Child<Text>(b, "missionName");
                b.Selected = Child<Image>(b, "selected");
                b.Locked = Child<Image>(b, "locked");
                b.MissionImage = Child<Image>(b, "image");
                b.Stars = new[] { Child<Image>(b, "star1"), Child<Image>(b, "star2"), Child<Image>(b, "star3") };
            });
        }

        private static Barrier BarrierButton(int i)
        {
            return Make<Barrier>("Barrier " + i, b =>
            {
                // The barrier's parts are private fields, so they are set by reflection; Locked
                // later finds the lock child by its name.
                SetField(b, "_lockImage", Child<Image>(b, "lock").gameObject);
                SetField(b, "_starImage", Child<Image>(b, "star").gameObject);
                SetField(b, "_starsLabel", Child<Text>(b, "stars"));
            });
        }

        /// <summary>The mission menu as the scene holds it: one button per mission, the two barriers, the skip
        /// button and the description view, which follows the list's selection.</summary>
        private MissionSelectionList MissionMenu()
        {
            MessageBoxes();
            // Four mission buttons and two barriers; the barriers' numbers appear only in their
            // names.
            MissionSelectionButton[] buttons = Enumerable.Range(0, 4).Select(MissionButton).ToArray();
            Barrier[] barriers = { BarrierButton(1), BarrierButton(2) };
            // The view is created before the list, and its UpdateData is hooked up in the list's
            // setup, so the listener is in place before the list is activated.
            MissionDescriptionView view = _view = Make<MissionDescriptionView>(setup: v =>
            {
                v.MissionDescriptionLabel = Child<Text>(v, "description");
                v.LockedImage = new GameObject("locked");
            });
            return Make<MissionSelectionList>("Missions", list =>
            {
                list.Buttons = buttons;
                list.BarrierButtons = barriers;
                list.StarsLabel = Child<Text>(list, "stars");
                list.ScrollView = Child<ScrollRect>(list, "scroll");
                list.SkipWithAdBtn = Child<Button>(list, "skip");
                // Gives the skip button a Text child, which tests read with GetComponentInChildren
                // to see its label.
                Child<Text>(list.SkipWithAdBtn, "label");
                list.OnSelectionChanged.AddListener(view.UpdateData);
            });
        }

        private static bool[] Stars(MissionSelectionButton button)
        {
            // A star counts as shown while its image is enabled, in the order first, second,
            // third.
            return button.Stars.Select(s => s.enabled).ToArray();
        }

        private static bool[] SavedStars(string id)
        {
            // Reads the saved flags rather than the buttons, so the check covers what was
            // persisted.
            MissionProgressData m = SaveSystem.GetMissionByID(id);
            return new[] { m.FirstStarUnlocked, m.SecondStarUnlocked, m.ThirdStarUnlocked };
        }

        private static bool Locked(Barrier barrier)
        {
            // A barrier counts as locked while its lock child is active.
            return barrier.transform.Find("lock").gameObject.activeSelf;
        }

        #endregion

        #region Jobs

        [Fact]
        public void J7_ListShowsSavedLocksAndStarsAndAClickSelectsAMission()
        {
            Saved(() =>
            {
                // Mission 1 gets its first and third stars, so the expected star row is true,
                // false, true and the total label reads 2.
                SaveSystem.UnlockStar("Mission 1", SaveSystem.FirstStar | SaveSystem.ThirdStar);
                SaveSystem.UnlockNextMission("Mission 1");
            });
            var collected = new string[1];
            CollectMissionDescription collect = Make<CollectMissionDescription>();
            // The array lets the lambda store the description that collect.Show passes to its
            // event.
            collect.OnDescriptionCollected.AddListener(d => collected[0] = d);

            MissionSelectionList list = MissionMenu();

            // With Missions 1 and 2 unlocked in the save, the other two buttons are expected to be
            // locked, and the list to open with Mission 2 selected and current.
            Assert.Equal(new[] { false, false, true, true }, list.Buttons.Select(b => b.IsLocked));
            Assert.Equal(new[] { true, false, true }, Stars(list.Buttons[0]));
            Assert.Equal("Mission 2", list.Buttons[1].MissionNameLabel.text);
            Assert.Equal("2", list.StarsLabel.text);
            Assert.True(list.Buttons[1].IsSelected);
            Assert.Equal("Mission 2", MissionInfoHandler.CurrentMissionData.MissionName);

            // Clicking Mission 1 changes the index, the selected flags, the current mission and,
            // through the list's event, the description view; collect.Show is expected to report
            // the same text.
            Click(list.Buttons[0].GetComponent<UIButton>());
            collect.Show();

            Assert.Equal(0, list.Index);
            Assert.True(list.Buttons[0].IsSelected && !list.Buttons[1].IsSelected);
            Assert.Equal("Mission 1", MissionInfoHandler.CurrentMissionData.MissionName);
            Assert.Equal("Dig out the foundation pit.", _view.MissionDescriptionLabel.text);
            Assert.Equal("Dig out the foundation pit.", collected[0]);
        }

        [Fact]
        public void J8_AWatchedVideoUnlocksTheNextMissionAndGivesTheFirstStar()
        {
            MissionSelectionList list = MissionMenu();
            Assert.Equal("Skip", list.SkipWithAdBtn.GetComponentInChildren<Text>().text);

            // With an ad made available, UnlockLevelWithAd is expected to give Mission 1 its first
            // star, unlock and select Mission 2, and open no message.
            HeyzapHandler.Instance.MakeAdAvailable(true);
            list.UnlockLevelWithAd();

            Assert.Equal(new[] { true, false, false }, SavedStars("Mission 1"));
            Assert.True(SaveSystem.GetMissionByID("Mission 2").IsUnlocked);
            Assert.Equal("1", list.StarsLabel.text);
            Assert.False(list.Buttons[1].IsLocked);
            Assert.True(list.Buttons[1].IsSelected);
            Assert.Null(Shown);
        }

        [Fact]
        public void J9_ABarrierWithEnoughStarsIsUnlockedPaidAndStaysUnlocked()
        {
            // Six stars are enough for the first barrier, so opening the menu is expected to offer
            // it at once with CanUnlockBarrierMessage.
            Saved(() => SaveSystem.AddStars(6));
            MissionSelectionList list = MissionMenu();
            Barrier barrier = list.BarrierButtons[0];
            Assert.Equal(MissionSelectionList.CanUnlockBarrierMessage, Shown);

            // Confirming spends all six, so the label reads 0, and the second barrier stays
            // locked.
            Click(_box.ConfirmButton[0]);

            Assert.False(Locked(barrier));
            Assert.Equal("0", list.StarsLabel.text);
            Assert.True(Locked(list.BarrierButtons[1]));

            // The game starts again and reads the barrier back from the save.
            Engine.Reset();
            // Engine.Reset drops the scene objects and Restart the statics; the new MissionMenu
            // must find the barrier unlocked in the save and so make no new offer.
            Restart();
            list = MissionMenu();
            Assert.True(list.BarrierButtons[0].IsUnlocked);
            Assert.False(Locked(list.BarrierButtons[0]));
            Assert.Equal(0, SaveSystem.GetTotalStars());
            Assert.Null(Shown);
        }

        [Fact]
        public void J9_AnUnlockedBarrierOffersNoSecondPayment()
        {
            // Eight stars: confirming the offer made on opening spends six and leaves two.
            Saved(() => SaveSystem.AddStars(8));
            MissionSelectionList list = MissionMenu();
            Click(_box.ConfirmButton[0]);

            // Clicking the barrier that is now unlocked is expected to show
            // BarrierNotEnoughStarsMessage, not a second offer.
            list.BarrierButtons[0].OnClick();
            Assert.Equal(MissionSelectionList.BarrierNotEnoughStarsMessage, Shown);
            Click(_box.ConfirmButton[0]);
            // Turning the list off and on again must not offer the barrier again, and the two
            // remaining stars are kept.
            list.gameObject.SetActive(false);
            list.gameObject.SetActive(true);

            Assert.Null(Shown);
            Assert.Equal(2, SaveSystem.GetTotalStars());
        }

        #endregion

        #region Mission selection and ads

        [Fact]
        public void ALockedMissionCannotBeSelected()
        {
            MissionSelectionList list = MissionMenu();

            // Button 2 is locked on a fresh save, so the click is expected to change nothing:
            // index 0 and Mission 1 stay current.
            Click(list.Buttons[2].GetComponent<UIButton>());

            Assert.Equal(0, list.Index);
            Assert.True(list.Buttons[2].Locked.enabled);
            Assert.Equal("Mission 1", MissionInfoHandler.CurrentMissionData.MissionName);
        }

        [Fact]
        public void EachVideoGivesTheLowestMissingStarUntilTheSkipButtonTurnsOff()
        {
            Saved(() =>
            {
                // With only the first star of Mission 1 held, each ad should add the lowest
                // missing one: the second, then the third.
                SaveSystem.UnlockStar("Mission 1", SaveSystem.FirstStar);
                SaveSystem.UnlockNextMission("Mission 1");
            });
            MissionSelectionList list = MissionMenu();
            UIButton first = list.Buttons[0].GetComponent<UIButton>();

            Click(first);
            // Once Mission 1, which already has a star, is selected, the skip button's label reads
            // Unlock More Stars.
            Assert.Equal("Unlock More Stars", list.SkipWithAdBtn.GetComponentInChildren<Text>().text);
            HeyzapHandler.Instance.MakeAdAvailable(true);
            list.UnlockLevelWithAd();
            Assert.Equal(new[] { true, true, false }, SavedStars("Mission 1"));

            Click(first);
            HeyzapHandler.Instance.MakeAdAvailable(true);
            list.UnlockLevelWithAd();
            // Clicking Mission 1 again after the third star lets the list refresh the skip button,
            // which is expected to be disabled with all stars held; Bonus 1 stays locked all the
            // same.
            Click(first);

            Assert.Equal(new[] { true, true, true }, SavedStars("Mission 1"));
            Assert.Equal(3, SaveSystem.GetTotalStars());
            Assert.False(list.SkipWithAdBtn.interactable);
            Assert.False(SaveSystem.GetMissionByID("Bonus 1").IsUnlocked);
        }

        [Fact]
        public void AVideoClosedEarlyShowsTheErrorAndGivesNothing()
        {
            MissionSelectionList list = MissionMenu();

            // An unavailable ad stands for a video closed early: AdFailedMessage is shown, and
            // neither a star nor Mission 2 is given.
            HeyzapHandler.Instance.MakeAdAvailable(false);
            list.UnlockLevelWithAd();

            Assert.Equal(MissionSelectionList.AdFailedMessage, Shown);
            Assert.Equal(0, SaveSystem.GetTotalStars());
            Assert.False(SaveSystem.GetMissionByID("Mission 2").IsUnlocked);
        }

        #endregion

        #region Barriers

        [Fact]
        public void TooFewStarsOnlyTellsHowManyAreMissing()
        {
            // Five stars are one short of the six the barrier's label shows as 5/6, so no offer
            // appears on opening.
            Saved(() => SaveSystem.AddStars(5));
            MissionSelectionList list = MissionMenu();
            Barrier barrier = list.BarrierButtons[0];
            Assert.Null(Shown);
            Assert.Equal("5/6", barrier.transform.Find("stars").GetComponent<Text>().text);

            // Clicking explains the shortfall; confirming that message leaves the barrier locked
            // and the stars untouched.
            barrier.OnClick();
            Assert.Equal(MissionSelectionList.BarrierNotEnoughStarsMessage, Shown);
            Click(_box.ConfirmButton[0]);

            Assert.True(Locked(barrier));
            Assert.Equal(5, SaveSystem.GetTotalStars());
        }

        [Fact]
        public void ACancelledUnlockKeepsTheStarsAndTheBarrierButtonAsksAgain()
        {
            Saved(() => SaveSystem.AddStars(7));
            MissionSelectionList list = MissionMenu();
            Barrier barrier = list.BarrierButtons[0];
            // Cancelling the offer made on opening keeps all seven stars; clicking the barrier
            // then asks again with BarrierEnoughStarsMessage, and confirming leaves one star.
            Click(_box.CancelButton[0]);

            barrier.OnClick();
            Assert.Equal(MissionSelectionList.BarrierEnoughStarsMessage, Shown);
            Click(_box.ConfirmButton[0]);

            Assert.True(barrier.IsUnlocked);
            Assert.Equal(1, SaveSystem.GetTotalStars());
            Assert.True(SaveSystem.GetBarrierByID(1).IsUnlocked);
        }

        #endregion

        #region Garage

        /// <summary>
        /// Holds what a test needs after GarageScene returns: the list, the three skin slots, two
        /// vehicles' renderers and the shared materials in Default, Bonus, Gold order.
        /// </summary>
        private class Garage
        {
            public CarSelectionList List;
            public SkinButton Default, Bonus, Gold;
            public MeshRenderer Excavator, Loader;
            public Material[] Skins;
        }

        private static SkinButton SkinSlot(string name)
        {
            return Make<SkinButton>(name, b =>
            {
                b.gameObject.AddComponent<UIButton>();
                b.UseButton = Child<UIButton>(b, "use");
                b.Selected = Child<Image>(b, "selected");
                b.Used = Child<Image>(b, "used");
                b.Locked = Child<Image>(b, "locked");
            });
        }

        /// <summary>The garage: the four vehicles, each with its skins, and one slot per skin of the catalogue.</summary>
        private static Garage GarageScene()
        {
            // One material per skin, at index 0 Default, 1 Bonus and 2 Gold; these indexes are the
            // values the checks find in PlayerPrefs.
            var garage = new Garage { Skins = new[] { "Default", "Bonus", "Gold" }.Select(n => new Material { name = n }).ToArray() };
            // Each vehicle's SkinModifier takes its name as id and gets one material set per skin,
            // in catalogue order, on its own MeshRenderer.
            GameObject[] vehicles = new[] { "Excavator", "Loader", "Dump Truck", "Crane" }.Select(name => Make<SkinModifier>(name, s =>
            {
                s.id = name;
                s.Mesh = s.gameObject.AddComponent<MeshRenderer>();
                s.Materials = garage.Skins.Select(m => new SkinModifier.MaterialSet { Materials = new[] { m } }).ToArray();
            }).gameObject).ToArray();
            garage.Excavator = vehicles[0].GetComponent<MeshRenderer>();
            garage.Loader = vehicles[1].GetComponent<MeshRenderer>();
            garage.Default = SkinSlot("Default");
            garage.Bonus = SkinSlot("Bonus");
            garage.Gold = SkinSlot("Gold");
            garage.List = Make<CarSelectionList>("Garage", list =>
            {
                list.Vehicles = vehicles;
                list.Buttons = new[] { garage.Default, garage.Bonus, garage.Gold };
                list.VehicleNameLabel = Child<Text>(list, "name");
                list.SkinNotOwnedLabel = Child<Text>(list, "not owned");
                // _selectFirstItemOnAwake is private and is turned on so the garage starts on the
                // first vehicle, Excavator.
                SetField(list, "_selectFirstItemOnAwake", true);
            });
            Engine.Frame(0.02f);
            return garage;
        }

        private static void Select(SkinButton slot)
        {
            Click(slot.GetComponent<UIButton>());
        }

        [Fact]
        public void J10_GaragePreviewsAnUnownedSkinAndUsesAnOwnedOne()
        {
            // The save owns the Bonus skin for Loader only.
            Saved(() => SaveSystem.UnlockSkinByID("Bonus", "Loader"));
            Garage garage = GarageScene();
            Assert.Equal("Excavator", garage.List.VehicleNameLabel.text);
            Assert.True(garage.Excavator.gameObject.activeSelf && !garage.Loader.gameObject.activeSelf);

            // Selecting Gold on Excavator, which does not own it, puts its material on as a
            // preview and shows the not-owned label.
            Select(garage.Gold);
            Assert.Same(garage.Skins[2], garage.Excavator.sharedMaterial);
            Assert.True(garage.List.SkinNotOwnedLabel.enabled);

            // Next moves to Loader, which shows its saved Default material rather than the
            // previous vehicle's preview, and Bonus is unlocked there.
            garage.List.Next();
            Assert.Equal("Loader", garage.List.VehicleNameLabel.text);
            Assert.Same(garage.Skins[0], garage.Loader.sharedMaterial);
            Assert.False(garage.Bonus.Locked.enabled);

            Select(garage.Bonus);
            // Use on an owned skin applies it, stores index 1 under SkinModifier_Loader in
            // PlayerPrefs and moves the used mark from Default to Bonus.
            Click(garage.Bonus.UseButton);

            Assert.Same(garage.Skins[1], garage.Loader.sharedMaterial);
            Assert.Equal(1, PlayerPrefs.GetInt("SkinModifier_Loader"));
            Assert.True(garage.Bonus.Used.enabled && !garage.Default.Used.enabled);
            // Reload checks that the used flags were written to the save, not only shown.
            Reload();
            Assert.True(SaveSystem.GetSkinByID("Bonus").IsUsed);
            Assert.False(SaveSystem.GetSkinByID("Default").IsUsed);
        }

        [Fact]
        public void ASkinForOneVehicleCannotBeUsedOnAnotherAndItsPreviewEndsWithTheGarage()
        {
            Saved(() => SaveSystem.UnlockSkinByID("Bonus", "Loader"));
            Garage garage = GarageScene();

            // On Excavator the Bonus skin, owned only for Loader, stays locked, and Use is
            // expected to change neither the used mark nor the stored index 0.
            Select(garage.Bonus);
            Click(garage.Bonus.UseButton);

            Assert.True(garage.Bonus.Locked.enabled);
            Assert.False(garage.Bonus.Used.enabled);
            Assert.True(garage.Default.Used.enabled);
            Assert.Equal(0, PlayerPrefs.GetInt("SkinModifier_Excavator"));

            // Deactivating the garage ends any preview, so Excavator is back on its Default
            // material.
            garage.List.gameObject.SetActive(false);
            Assert.Same(garage.Skins[0], garage.Excavator.sharedMaterial);
        }

        [Fact]
        public void ABoughtSkinPackIsOwnedOnEveryVehicle()
        {
            // A pack purchase makes Gold owned on every vehicle.
            Saved(() => SaveSystem.UnlockSkinPackByID("Gold"));
            Garage garage = GarageScene();

            // Prev from the first vehicle wraps round to the last one, Crane.
            garage.List.Prev();
            Select(garage.Gold);

            Assert.Equal("Crane", garage.List.VehicleNameLabel.text);
            Assert.False(garage.Gold.Locked.enabled);
            // The test expects SkinModifier_Crane to hold 2, the Gold index, after only selecting
            // the owned slot.
            Assert.Equal(2, PlayerPrefs.GetInt("SkinModifier_Crane"));
        }

        #endregion

        #region Bonus skin gift

        private static ShowGiftPopup GiftPopup(Sprite loader)
        {
            // Two vehicle entries, each a name with a sprite; the Loader sprite is passed in so
            // that a test can check the popup showed it.
            return Make<ShowGiftPopup>(setup: p => p.VehicleInfos = new[]
            {
                new ShowGiftPopup.SkinVehicleInfo { Name = "Excavator", Sprite = new Sprite { name = "Excavator" } },
                new ShowGiftPopup.SkinVehicleInfo { Name = "Loader", Sprite = loader }
            });
        }

        private static MissionSave MissionSaveFor(string mission, ShowGiftPopup popup)
        {
            // The systems are set up with no Restart afterwards, so what the mission save writes
            // stays readable in memory for the checks.
            ResourceDatabase.Init();
            SaveSystem.Init();
            MissionInfoHandler.SetCurrentMission(mission);
            MissionSave save = Make<MissionSave>();
            // The skin-unlocked event is routed to the popup's Show, which is how the message box
            // gets its text and image.
            save.OnSkinUnlocked.AddListener(popup.Show);
            return save;
        }

        [Fact]
        public void J11_ThreeStarsOnTheBonusMissionGiveTheNextBonusSkin()
        {
            MessageBoxes();
            var loader = new Sprite { name = "Loader" };
            MissionSave save = MissionSaveFor("Bonus 1", GiftPopup(loader));

            // The three flags are read as the three stars; all three on Bonus 1 are expected to
            // give the bonus skin to Loader first and also unlock Mission 3.
            save.OnMissionComplete(new MissionComplete("Bonus 1", "", "", "", null, true, true, true));

            Assert.Equal(new[] { "Loader" }, SaveSystem.GetSkinByID("Bonus").VehicleIDs);
            Assert.True(SaveSystem.GetMissionByID("Mission 3").IsUnlocked);
            Assert.Equal("You unlocked a skin for this vehicle", Shown);
            Assert.Same(loader, _box.Image.sprite);

            // Back in the menu, the badge shows until it is clicked.
            SkinUnlocked badge = Make<SkinUnlocked>();
            // A badge made after the unlock starts active and clicking hides it; a badge made
            // afterwards starts inactive, so the click cleared the pending gift.
            Assert.True(badge.gameObject.activeSelf);
            badge.OnClicked();
            Assert.False(badge.gameObject.activeSelf);
            Assert.False(Make<SkinUnlocked>().gameObject.activeSelf);
        }

        [Fact]
        public void BonusSkinsComeInOrderAndOnlyForTheThirdStar()
        {
            MessageBoxes();
            // Loader already owns the Bonus skin, so the next gift is expected to go to Excavator.
            Saved(() => SaveSystem.UnlockSkinByID("Bonus", "Loader"));
            MissionSave save = MissionSaveFor("Bonus 1", GiftPopup(null));

            // Two stars without the third give no skin and no message; a later run with only the
            // third star does give the skin.
            save.OnMissionComplete(new MissionComplete("Bonus 1", "", "", "", null, true, true, false));
            Assert.Null(Shown);
            save.OnMissionComplete(new MissionComplete("Bonus 1", "", "", "", null, false, false, true));

            Assert.Equal(new[] { "Excavator", "Loader" }, SaveSystem.GetSkinByID("Bonus").VehicleIDs);
            Assert.Equal("Excavator", _box.Image.sprite.name);
            // The test expects the total to stay 0 after the stars earned on Bonus 1.
            Assert.Equal(0, SaveSystem.GetTotalStars());
        }

        [Fact]
        public void ThreeStarsOnAnOrdinaryMissionGiveNoSkin()
        {
            MessageBoxes();
            MissionSave save = MissionSaveFor("Mission 2", GiftPopup(null));

            // Three stars on Mission 2 count towards the total but grant no skin and open no
            // message.
            save.OnMissionComplete(new MissionComplete("Mission 2", "", "", "", null, true, true, true));

            Assert.Equal(3, SaveSystem.GetTotalStars());
            // The ?? lets the check pass whether VehicleIDs is null or empty.
            Assert.Empty(SaveSystem.GetSkinByID("Bonus").VehicleIDs ?? new string[0]);
            Assert.Null(Shown);
        }

        #endregion
    }
}
