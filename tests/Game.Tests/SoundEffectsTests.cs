/*
 * Audio, visual-effect and analytics scripts are checked through the singletons they report to.
 * Sounds reach AudioManager: its looping AudioSource plays music and its other source records
 * one-shot clips in OneShots. Effects are registered on GlobalEffectsHandler by prefab name under
 * an id, and VFXOnDestroy looks up its name when its object is destroyed and plays a copy there.
 * Analytics scripts go through AnalyticsManager to GoogleAnalyticsV4, whose Calls list records
 * each call, and to Unity Analytics.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using WelbeVel.Analytics;
using WelbeVel.Audio;
using WelbeVel.Effects.Impl;
using Xunit;

namespace Game.Tests
{
    public class SoundEffectsTests : EngineTest
    {
        /// <summary>An effect prefab as a scene holds it: inactive, with its handler.</summary>
        private static GameObject Prefab(string name, bool withHandler = true)
        {
            // Kept inactive like a held prefab; the copies that GameObject.Find locates later are
            // active.
            var prefab = new GameObject(name);
            prefab.SetActive(false);
            if (withHandler)
            {
                // A one-second lifetime, which the pause test runs past.
                prefab.AddComponent<EffectHandlerBase>().LifeTime = 1f;
            }
            return prefab;
        }

        private static GlobalEffectsHandler Effects(params GameObject[] prefabs)
        {
            // The frame lets the handler register the prefabs before a test plays or looks up any
            // of them.
            GlobalEffectsHandler effects = Make<GlobalEffectsHandler>(setup: e => e.VFXPrefabs = prefabs);
            Engine.Frame(0.02f);
            return effects;
        }

        private static VFXOnDestroy Exploding(Vector3 position, string vfxName = "Explosion")
        {
            VFXOnDestroy vfx = Make<VFXOnDestroy>(setup: v => v.VFXName = vfxName);
            vfx.transform.position = position;
            return vfx;
        }

        [Fact]
        public void SoundScriptsPlayThroughTheAudioManager()
        {
            // Four distinct clips, so each assertion can tell which script played which clip.
            AudioClip click = new AudioClip(), pop = new AudioClip(), boom = new AudioClip(), music = new AudioClip();

            Make<PlaySound>(setup: p => p.Clip = click).Play();
            Make<SFXOnEnable>(setup: s => s.clip = pop);
            // The destroy completes at the end of the frame run below, which is when boom plays,
            // after click and pop.
            Object.Destroy(Make<SFXOnDestroy>(setup: s => s.clip = boom).gameObject);
            Make<MusicSetter>(setup: m => m.clip = music);
            Engine.Frame(0.02f);

            AudioSource[] sources = AudioManager.Instance.GetComponents<AudioSource>();
            // Single also checks that AudioManager has exactly one looping source and one
            // non-looping source.
            AudioSource musicSource = sources.Single(s => s.loop);
            AudioSource effectsSource = sources.Single(s => !s.loop);
            Assert.Equal(new[] { click, pop, boom }, effectsSource.OneShots);
            Assert.Same(music, musicSource.clip);
            Assert.True(musicSource.isPlaying);
        }

        [Fact]
        public void DestroyedObjectPlaysTheEffectRegisteredUnderItsName()
        {
            GameObject explosion = Prefab("Explosion");
            // Smoke has no handler but still takes a place in the list.
            Effects(Prefab("Smoke", false), explosion);

            Object.Destroy(Exploding(new Vector3(5f, 0f, 2f)).gameObject);
            Engine.Frame(0.02f);

            EffectHandlerBase handler = explosion.GetComponent<EffectHandlerBase>();
            // Ids start at 1 and follow list position, counting Smoke: Explosion is second, so its
            // id is 2, and 0 is left for an unknown name.
            Assert.Equal(2, handler.ID);
            Assert.Equal(1, handler.CountAlive);
            // The copy is named by Instantiate and placed where the destroyed object stood.
            Assert.Equal(new Vector3(5f, 0f, 2f), GameObject.Find("Explosion(Clone)").transform.position);
        }

        [Fact]
        public void AnUnknownEffectNamePlaysNothing()
        {
            GameObject explosion = Prefab("Explosion");
            GlobalEffectsHandler effects = Effects(explosion);

            Object.Destroy(Exploding(Vector3.zero, "Fire").gameObject);
            Engine.Frame(0.02f);

            // 0 is the id of an unregistered name, and nothing is played for it.
            Assert.Equal(0, effects.GetId("Fire"));
            Assert.Equal(0, explosion.GetComponent<EffectHandlerBase>().CountAlive);
        }

        [Fact]
        public void EffectWithRotationTurnsLikeThePlayer()
        {
            GameObject explosion = Prefab("Explosion");
            Effects(explosion);
            // The effect takes its rotation from the object tagged Player.
            var player = new GameObject("Player") { tag = "Player" };
            player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            VFXOnDestroy vfx = Exploding(Vector3.zero);
            vfx.WithRotation = true;

            Object.Destroy(vfx.gameObject);
            Engine.Frame(0.02f);

            // Compared to three decimal places, since a Euler angle round trip isn't exact.
            Assert.Equal(90f, GameObject.Find("Explosion(Clone)").transform.eulerAngles.y, 3);
        }

        [Fact]
        public void EffectCopiesPauseHiddenAndEndAfterTheirLifeTimeOrOnStop()
        {
            GameObject explosion = Prefab("Explosion");
            GlobalEffectsHandler effects = Effects(explosion);
            int id = effects.GetId("Explosion");

            effects.Play(id, Vector3.zero);
            // A paused copy is no longer reported as playing.
            effects.PauseAll();
            Assert.False(effects.IsPlaying(id));
            // Past the one-second lifetime, even a paused copy has ended.
            Engine.Run(1.1f);
            Assert.Equal(0, explosion.GetComponent<EffectHandlerBase>().CountAlive);

            effects.Play(id, Vector3.zero);
            Assert.True(effects.IsPlaying(id));
            // Stop ends the copy without waiting for its lifetime.
            effects.Stop(id);
            Engine.Frame(0.02f);
            // GameObject.Find sees only active objects, so this holds whether the copy was
            // destroyed or deactivated.
            Assert.Null(GameObject.Find("Explosion(Clone)"));
        }

        [Fact]
        public void AnalyticsScriptsReachBothServices()
        {
            GoogleAnalyticsV4 google = Make<GoogleAnalyticsV4>();
            // ScreenTitleType logs the screen under the type's name; Title below sets the name
            // directly.
            Make<LogScreen>(setup: s => s.ScreenTitleType = LogScreen.ScreenType.Menu);
            Make<LogScreen>(setup: s => s.Title = "Garage");
            LogLevel level = Make<LogLevel>();
            Engine.Frame(0.02f);
            level.gameObject.SetActive(false);
            AnalyticsManager.Instance.CreateScreen("Shop");

            // Screens are recorded in order: the menu type's name, the set title, then the
            // manager's direct call.
            Assert.Equal(new[] { "Screen Menu", "Screen Garage", "Screen Shop" }, google.Calls.Where(c => c.StartsWith("Screen")));
            // LogLevel's start and stop events, on either side of the deactivation above, both
            // reach GoogleAnalyticsV4.
            Assert.Contains("Event Level/Start//0", google.Calls);
            Assert.Contains("Event Level/Stop//0", google.Calls);
        }

        [Fact]
        public void AnalyticsEventWithoutGoogleGoesToUnityAnalyticsOnly()
        {
            // Calls is static and shared by every test, so earlier entries are cleared first.
            Analytics.Calls.Clear();

            AnalyticsManager.Instance.CreateEvent("Mission", "Skipped");

            // With no GoogleAnalyticsV4 made, the event reaches only Unity Analytics, as a custom
            // event named after the category with the action under the category's key.
            Assert.Equal(new[] { "CustomEvent Mission Mission=Skipped" }, Analytics.Calls);
        }
    }
}
