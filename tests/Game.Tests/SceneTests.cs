/*
 * Scene loading is tested from the menu's starting state, a loaded catalogue and a chosen mission;
 * each test then calls a loading component and runs frames until the scenes settle. LoadedScenes
 * gives scene names in SceneManager's order, so comparisons also check load order. _unloaded is
 * filled from SceneManager.sceneUnloaded, so a test can see what a call unloads before any frame
 * runs. The loading-screen tests build a LoadingScreen with a ProgressBar and check how it shows,
 * fills, hides and survives scene changes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVel.ItemEditor;
using WelbeVel.Scenes;
using WelnoliaLoadingScreen;
using Xunit;

namespace Game.Tests
{
    public class SceneTests : EngineTest
    {
        /// <summary>
        /// Cleared by a test just before the step whose unloads it checks, so earlier loads don't
        /// show up in it.
        /// </summary>
        private readonly List<string> _unloaded = new List<string>();

        public SceneTests()
        {
            // sceneUnloaded is a static event, so this handler would stay subscribed past the test
            // unless Dispose removed it.
            SceneManager.sceneUnloaded += OnSceneUnloaded;
        }

        public override void Dispose()
        {
            SceneManager.sceneUnloaded -= OnSceneUnloaded;
            base.Dispose();
        }

        private void OnSceneUnloaded(Scene scene)
        {
            _unloaded.Add(scene.name);
        }

        /// <summary>The menu's part: the catalogue is loaded and a mission chosen.</summary>
        private static void ChooseMission(string name)
        {
            ResourceDatabase.Init();
            MissionInfoHandler.SetCurrentMission(name);
        }

        private static string[] LoadedScenes()
        {
            // Index 0 is the first loaded scene, so the arrays built here keep load order.
            return Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray();
        }

        private static LoadingScreen MakeLoadingScreen(GameObject content, Image bar = null, Text text = null)
        {
            return Make<LoadingScreen>(setup: s =>
            {
                s.Content = content;
                s.FakeLoadTime = 1f;
                // Bar and Text may be null: the persistence test passes neither.
                ProgressBar progressBar = s.gameObject.AddComponent<ProgressBar>();
                progressBar.Bar = bar;
                progressBar.Text = text;
            });
        }

        [Fact]
        public void J2_LoadCurrentMissionLoadsTheGameSequenceWithTheMissionsScene()
        {
            ChooseMission("Mission 2");
            int starts = 0;
            SceneController controller = Make<SceneController>(setup: c => c.OnStartLoading.AddListener(() => starts++));
            // OnStartLoading is raised inside the call, before any frame runs.
            controller.LoadCurrentMission();
            Assert.Equal(1, starts);
            Engine.Run(0.1f, 0.02f);
            // The mission sequence loads the UI, then the chosen mission, then the loading scene,
            // and the UI scene is left active.
            Assert.Equal(new[] { "UISetup", "Mission 2", "FakeLoading" }, LoadedScenes());
            Assert.Equal("UISetup", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void NextLoadsTheNextMission()
        {
            ChooseMission("Mission 1");
            HudEvents hud = Make<HudEvents>();
            // Wires the HUD's next button to a controller as a scene would, so the press reaches
            // LoadNextMission through the event.
            hud.OnNextButtonPressed.AddListener(Make<SceneController>().LoadNextMission);
            hud.NextButtonPressed();
            Engine.Run(0.1f, 0.02f);
            Assert.Equal(new[] { "UISetup", "Mission 2", "FakeLoading" }, LoadedScenes());
            // Mission 1 leads to Mission 2, and the current mission data moves on together with
            // the loaded scenes.
            Assert.Equal("Mission 2", MissionInfoHandler.CurrentMissionData.MissionName);
        }

        [Fact]
        public void J3_FakeLoadingFillsTheBarThenUnloadsItsSceneAndHidesTheScreen()
        {
            var content = new GameObject("Content");
            Image bar = Make<Image>();
            Text text = Make<Text>();
            MakeLoadingScreen(content, bar, text);
            // Hidden first, so any later activation of the content can only come from the fake
            // loading.
            Make<LoadingScreenController>().Hide();
            Assert.False(content.activeSelf);

            SceneManager.LoadScene("FakeLoading", LoadSceneMode.Additive);
            // An additive load finishes on a later frame, and SetActiveScene needs a loaded scene.
            Engine.Frame(0.25f);
            // Objects made after this land in FakeLoading, the active scene, so StartFakeLoading
            // belongs to the scene it later unloads.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("FakeLoading"));
            Make<StartFakeLoading>();
            // Three frames of 0.25 s after StartFakeLoading: the screen is shown and the bar reads
            // a quarter.
            Engine.Run(0.75f, 0.25f);
            Assert.True(content.activeSelf);
            Assert.Equal(0.25f, bar.fillAmount);
            Assert.Equal("25%", text.text);

            Engine.Run(0.75f, 0.25f);
            Assert.False(content.activeSelf);
            Assert.Equal("100%", text.text);
            // The fake loading has unloaded its own scene, leaving only the boot scene.
            Assert.Equal(new[] { "Boot" }, LoadedScenes());
        }

        [Fact]
        public void LoadingALoadedSceneMarkedToReloadUnloadsItFirst()
        {
            ChooseMission("Mission 1");
            Make<SceneController>().LoadMenu();
            Engine.Run(0.1f, 0.02f);
            Assert.Equal(new[] { "Menu", "FakeLoading" }, LoadedScenes());
            _unloaded.Clear();

            Make<SceneController>().LoadCurrentMission();
            // Checked before any frame: FakeLoading, already loaded by the menu sequence and
            // marked to reload, is unloaded inside the call.
            Assert.Equal(new[] { "FakeLoading" }, _unloaded);
            Engine.Run(0.1f, 0.02f);
            // It is then loaded anew, so it ends up last in load order.
            Assert.Equal("FakeLoading", LoadedScenes().Last());
        }

        [Fact]
        public void AnAdditiveSceneNotMarkedToReloadIsNotLoadedTwice()
        {
            ChooseMission("Mission 1");
            Make<SceneController>().LoadMenu();
            Engine.Run(0.1f, 0.02f);
            // Writes the private reload flag of the SceneInfo asset through JSON, as its
            // serialized field would be set.
            JsonUtility.FromJsonOverwrite("{\"_shouldReload\":false}", Resources.Load<SceneInfo>("Scenes/Infos/FakeLoading"));
            var loadingAgain = ScriptableObject.CreateInstance<SceneLoadInfoSequence>();
            // A sequence holding only the loading scene type, which the menu sequence already
            // loaded as FakeLoading.
            JsonUtility.FromJsonOverwrite("{\"_loadOrder\":[\"Scenes/Types/Loading\"]}", loadingAgain);

            loadingAgain.Load(new SceneLoader());
            Engine.Run(0.1f, 0.02f);
            // The scene list is unchanged: FakeLoading was not loaded a second time.
            Assert.Equal(new[] { "Menu", "FakeLoading" }, LoadedScenes());
        }

        [Fact]
        public void LoadingASequenceAgainUnloadsWhatItLoadedBefore()
        {
            ChooseMission("Bonus 1");
            Make<SceneController>().LoadCurrentMission();
            Engine.Run(0.1f, 0.02f);
            _unloaded.Clear();

            Make<SceneController>().LoadCurrentMission();
            // Checked before any frame: the UI and mission scenes loaded earlier are unloaded
            // inside the call, in the order they were loaded.
            Assert.Equal(new[] { "UISetup", "Bonus 1" }, _unloaded);
        }

        [Fact]
        public void LoadLevelReplacesTheMenuWithTheGameUi()
        {
            LoadLevel loadLevel = Make<LoadLevel>();
            loadLevel.LoadMainMenu();
            Engine.Frame(0.02f);
            // Made after the menu has loaded, so it belongs to the menu scene.
            LoadLevel menuButton = Make<LoadLevel>();
            menuButton.LoadGame();
            Engine.Frame(0.02f);
            // LoadGame replaces the loaded scenes, so only the game UI is left.
            Assert.Equal(new[] { "UISetup" }, LoadedScenes());
            // The button went with the menu scene; Unity's overloaded == reports a destroyed
            // object as null.
            Assert.True(menuButton == null);
        }

        [Fact]
        public void LoadingTextAddsADotEveryTwoSecondsWhateverItsWaitTime()
        {
            Text text = Make<Text>(setup: t => t.text = "Loading");
            // The three-second waitTime doesn't change the pace that the assertions below check.
            Make<LoadingText>(setup: l => { l.textComponent = text; l.waitTime = 3f; });
            Engine.Frame(0.5f);
            // The first dot appears within the first half-second frame.
            Assert.Equal("Loading.", text.text);
            Engine.Run(2.5f, 0.5f);
            Assert.Equal("Loading..", text.text);
            Engine.Run(4f, 0.5f);
            // At 7 s the text is back to one dot: the dots cycle rather than pile up.
            Assert.Equal("Loading.", text.text);
        }

        [Fact]
        public void LoadingScreenClosedReachesOnlyEnabledRelays()
        {
            LoadingScreenEvents first = Make<LoadingScreenEvents>();
            LoadingScreenEvents disabled = Make<LoadingScreenEvents>();
            disabled.enabled = false;
            int closed = 0;
            first.OnLoadingScreenClosed.AddListener(() => closed++);
            disabled.OnLoadingScreenClosed.AddListener(() => closed += 100);
            // The call goes to the disabled relay, yet a count of exactly 1 shows that only the
            // enabled relay's listener ran, and only once.
            disabled.LoadingScreenClosed();
            Assert.Equal(1, closed);
        }

        [Fact]
        public void LoadingScreenOutlivesSceneLoadsAndACopyFromAReloadedSceneGoes()
        {
            var content = new GameObject("Content");
            // Parented under the screen, so the content is kept when the screen outlives the scene
            // change.
            content.transform.SetParent(MakeLoadingScreen(content).transform);
            // Single-mode load: objects that aren't kept across loads are destroyed.
            SceneManager.LoadScene("Menu");
            Engine.Frame(0.1f);
            LoadingScreen kept = LoadingScreen.Instance;
            // A second screen made in the Menu scene, as a reloaded scene would bring its own
            // copy.
            MakeLoadingScreen(new GameObject("Other content"));
            Engine.Frame(0.1f);

            // After a frame the first screen is still the instance and the copy is gone.
            Assert.Same(kept, LoadingScreen.Instance);
            Assert.Single(Object.FindObjectsOfType<LoadingScreen>());
            Make<LoadingScreenController>().Show();
            // Show acts on the kept screen's content, not on the copy's.
            Assert.True(content.activeSelf);
        }
    }
}
