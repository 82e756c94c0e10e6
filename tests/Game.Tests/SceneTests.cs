using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelnoliaLoadingScreen;
using Xunit;

namespace Game.Tests
{
    public class SceneTests : EngineTest
    {
        private static string[] LoadedScenes()
        {
            return Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray();
        }

        private static LoadingScreen MakeLoadingScreen(GameObject content, Image bar = null, Text text = null)
        {
            return Make<LoadingScreen>(setup: s =>
            {
                s.Content = content;
                s.FakeLoadTime = 1f;
                ProgressBar progressBar = s.gameObject.AddComponent<ProgressBar>();
                progressBar.Bar = bar;
                progressBar.Text = text;
            });
        }

        [Fact]
        public void FakeLoadingFillsTheBarThenUnloadsItsSceneAndHidesTheScreen()
        {
            var content = new GameObject("Content");
            Image bar = Make<Image>();
            Text text = Make<Text>();
            MakeLoadingScreen(content, bar, text);
            Make<LoadingScreenController>().Hide();
            Assert.False(content.activeSelf);

            SceneManager.LoadScene("FakeLoading", LoadSceneMode.Additive);
            Engine.Frame(0.25f);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("FakeLoading"));
            Make<StartFakeLoading>();
            Engine.Run(0.75f, 0.25f);
            Assert.True(content.activeSelf);
            Assert.Equal(0.25f, bar.fillAmount);
            Assert.Equal("25%", text.text);

            Engine.Run(0.75f, 0.25f);
            Assert.False(content.activeSelf);
            Assert.Equal("100%", text.text);
            Assert.Equal(new[] { "Boot" }, LoadedScenes());
        }

        [Fact]
        public void LoadingTextAddsADotEveryTwoSecondsWhateverItsWaitTime()
        {
            Text text = Make<Text>(setup: t => t.text = "Loading");
            Make<LoadingText>(setup: l => { l.textComponent = text; l.waitTime = 3f; });
            Engine.Frame(0.5f);
            Assert.Equal("Loading.", text.text);
            Engine.Run(2.5f, 0.5f);
            Assert.Equal("Loading..", text.text);
            Engine.Run(4f, 0.5f);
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
            disabled.LoadingScreenClosed();
            Assert.Equal(1, closed);
        }

        [Fact]
        public void LoadingScreenOutlivesSceneLoadsAndACopyFromAReloadedSceneGoes()
        {
            var content = new GameObject("Content");
            content.transform.SetParent(MakeLoadingScreen(content).transform);
            SceneManager.LoadScene("Menu");
            Engine.Frame(0.1f);
            LoadingScreen kept = LoadingScreen.Instance;
            MakeLoadingScreen(new GameObject("Other content"));
            Engine.Frame(0.1f);

            Assert.Same(kept, LoadingScreen.Instance);
            Assert.Single(Object.FindObjectsOfType<LoadingScreen>());
            Make<LoadingScreenController>().Show();
            Assert.True(content.activeSelf);
        }
    }
}
