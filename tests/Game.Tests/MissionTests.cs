/*
 * Xunit tests for the mission flow: ordered objectives that start after the quest popup or a wait,
 * and star rules that take stars away on failure. They also cover bonus times read from the
 * catalogue, the mission complete screen and the save. The constructor clears the static fields of
 * ResourceDatabase, SaveSystem and MissionInfoHandler and runs ResourceDatabase.Init again.
 * MakeManager, MakeStars and MakeBonus add the needed components to one object and connect their
 * UnityEvents by hand, as a scene would. Tests then step the engine with Engine.Run and
 * Engine.Frame and assert objective states, star flags, HUD values and saved stars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.ItemEditor;
using Xunit;

namespace Game.Tests
{
    public class MissionTests : EngineTest
    {
        /// <summary>
        /// Xunit creates a new instance of the class for each test, so this reset runs before every
        /// test.
        /// </summary>
        public MissionTests()
        {
            // The game starts afresh: the current mission and the save unloaded, the catalogue read.
            foreach (Type type in new[] { typeof(ResourceDatabase), typeof(SaveSystem), typeof(MissionInfoHandler) })
            {
                // Static fields of any access level, but only those declared on the type itself.
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Constants and readonly fields are left alone; a const has no storage that
                    // reflection could write.
                    if (!f.IsLiteral && !f.IsInitOnly)
                    {
                        // A value-type field gets its default, such as 0 for an int or false for a
                        // bool, and a reference-type field becomes null.
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
                }
            }
            // Init runs after the reset so the catalogue is read again into the cleared fields.
            ResourceDatabase.Init();
        }

        [Fact]
        public void ObjectivesBecomeActiveInOrderAndTheLastCompletesTheMission()
        {
            // No HUD on the mission object, and its events are switched off and on again during play.
            MissionManager manager = MakeManager(hud: false);
            int started = 0, completed = 0, sounds = 0;
            Make<MissionStartController>().OnMissionStarted.AddListener(() => started++);
            manager.MissionComplete.AddListener(() => completed++);
            manager.ObjectiveSwitchSoundPlay.AddListener(() => sounds++);
            // The objectives are created in the order 3, 1, 2, so activation must follow
            // objectiveOrder rather than creation order; the bulldozer with order 0 is global.
            LoaderObjective third = MakeObjective<LoaderObjective>(3);
            LoaderObjective first = MakeObjective<LoaderObjective>(1);
            LoaderObjective second = MakeObjective<LoaderObjective>(2);
            BulldozerObjective global = MakeObjective<BulldozerObjective>(0, true);

            Engine.Run(0.2f, 0.1f);
            // Before the quest information is reported complete, even the first objective stays
            // inactive.
            Assert.Equal(MissionObjectiveState.Inactive, first.ObjectiveState);
            manager.GetComponent<MissionManagerEvents>().enabled = false;
            // Its listeners must survive the toggle, since the start below still has to arrive.
            manager.GetComponent<MissionManagerEvents>().enabled = true;
            // The quest popup is a separate HudEvents object; with no HUD on the mission object,
            // its completion is still expected to start the mission.
            Make<HudEvents>("Quest popup").QuestInformationComplete();
            Engine.Frame(0.1f);
            Assert.Equal(1, started);
            Assert.Equal(MissionObjectiveState.Active, first.ObjectiveState);
            // The global objective becomes active together with the first ordered one.
            Assert.Equal(MissionObjectiveState.Active, global.ObjectiveState);
            Assert.Equal(MissionObjectiveState.Inactive, second.ObjectiveState);

            // Completing the first activates only the second and plays the switch sound once.
            first.Complete();
            Assert.Equal(MissionObjectiveState.Active, second.ObjectiveState);
            Assert.Equal(MissionObjectiveState.Inactive, third.ObjectiveState);
            Assert.Equal(1, sounds);
            second.Complete();
            Assert.Equal(MissionObjectiveState.Active, third.ObjectiveState);
            Assert.Equal(0, completed);
            // The last ordered objective completing raises MissionComplete once.
            third.Complete();
            Assert.Equal(MissionObjectiveState.Complete, third.ObjectiveState);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void AGlobalObjectiveCompletingNeitherAdvancesNorCompletesTheMission()
        {
            MissionManager manager = MakeManager();
            int completed = 0;
            manager.MissionComplete.AddListener(() => completed++);
            BulldozerObjective flatten = MakeObjective<BulldozerObjective>(1);
            BulldozerObjective bonus = MakeObjective<BulldozerObjective>(0, true);
            Engine.Run(0.2f, 0.1f);
            // QuestInfoComplete is called directly here instead of through a HUD popup.
            manager.QuestInfoComplete();
            Engine.Frame(0.1f);

            // A global objective completing leaves completed at 0 and the ordered objective still
            // active.
            bonus.Complete();
            Assert.Equal(0, completed);
            Assert.Equal(MissionObjectiveState.Active, flatten.ObjectiveState);
            flatten.Complete();
            Assert.Equal(1, completed);
        }

        [Fact]
        public void TwoObjectivesWithTheSameOrderStopTheMission()
        {
            MissionManager manager = MakeManager();
            // Two objectives with order 1 are added to missionObjectives by hand.
            manager.missionObjectives.Add(MakeObjective<LoaderObjective>(1));
            manager.missionObjectives.Add(MakeObjective<LoaderObjective>(1));

            // InitilizeObjectives is a coroutine run by hand. The first MoveNext reaches its first
            // yield without error, and the second reaches the order check, which throws an
            // Exception whose message contains "same objective order".
            IEnumerator routine = manager.InitilizeObjectives();
            routine.MoveNext();
            Exception e = Assert.Throws<Exception>(() => routine.MoveNext());
            Assert.Contains("same objective order", e.Message);
        }

        [Fact]
        public void MissionStartsAfterWaitTimeWithoutQuestInformation()
        {
            // With a WaitTime of 1 s, nothing has started after 1 s of 0.1 s steps, and 0.3 s more
            // starts the mission once without any quest popup.
            MissionManager manager = MakeManager(waitTime: 1f);
            LoaderObjective objective = MakeObjective<LoaderObjective>(1);
            int started = 0;
            manager.MissionStart.AddListener(() => started++);

            Engine.Run(1f, 0.1f);
            Assert.Equal(0, started);
            Engine.Run(0.3f, 0.1f);
            Assert.Equal(1, started);
            Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);
        }

        [Fact]
        public void ObjectiveCompletedBeforeItsTurnIsIgnored()
        {
            MissionManager manager = MakeManager();
            LoaderObjective first = MakeObjective<LoaderObjective>(1);
            LoaderObjective second = MakeObjective<LoaderObjective>(2);
            int starts = 0, finishes = 0;
            // StartHandler and FinishHandler are C# events counted here to show that the first
            // objective starts and finishes exactly once.
            first.StartHandler += () => starts++;
            first.FinishHandler += () => finishes++;
            Engine.Run(0.2f, 0.1f);
            manager.QuestInfoComplete();
            Engine.Frame(0.1f);

            // The second objective is not active yet, so completing it is ignored and it stays
            // inactive.
            second.Complete();
            Assert.Equal(MissionObjectiveState.Inactive, second.ObjectiveState);
            Assert.Equal(MissionObjectiveState.Active, first.ObjectiveState);
            first.Complete();
            // A repeated Complete on the already finished objective fires no second finish.
            first.Complete();
            Assert.Equal(1, starts);
            Assert.Equal(1, finishes);
            Assert.Equal(MissionObjectiveState.Active, second.ObjectiveState);
        }

        [Fact]
        public void FailureRulesAndBonusTicksEachTakeTheirStar()
        {
            // Star one belongs to the collision rule, star two to a 2 s time limit, and star three
            // to the bonus whose third condition is 60.
            StarManager stars = MakeStars(out NoCollisionModifier noCollision, out TimeLimitModifier timeLimit, 2f);
            BonusObjective bonus = MakeBonus(100f, 100f, 60f);
            noCollision.SetModifierActive();
            timeLimit.SetModifierActive();

            Engine.Run(1f, 0.25f);
            // After 1 s a wall hit breaks the collision rule and costs star one.
            stars.GetComponent<MissionModifierEvents>().RaiseEvent(new OnCollisionEvent(Hit("Wall")));
            Assert.Equal(new[] { false, true, true }, States(stars));
            // Another second brings the total to the 2 s limit, so star two goes.
            Engine.Run(1f, 0.25f);
            Assert.Equal(new[] { false, false, true }, States(stars));
            // An elapsed time of 61 s passes star three's condition of 60, and the third star is
            // lost.
            stars.GetComponent<BinderEvents>().RaiseEvent(new ElapsedTimerEvent(TimeSpan.FromSeconds(61)));
            Assert.Equal(new[] { false, false, false }, States(stars));
            Assert.False(noCollision.Validate());
        }

        [Fact]
        public void TimeLimitFailsWhenItsTimeIsUsedUpExactly()
        {
            // The limit is 1 s.
            StarManager stars = MakeStars(out NoCollisionModifier noCollision, out TimeLimitModifier timeLimit, 1f);
            timeLimit.SetModifierActive();

            // After 0.75 s in 0.25 s steps, star two is still held.
            Engine.Run(0.75f, 0.25f);
            Assert.True(stars.StarTwoState);
            // The next 0.25 s frame lands exactly on 1 s; reaching the limit already counts as
            // failure, and the rule switches itself off.
            Engine.Frame(0.25f);
            Assert.False(stars.StarTwoState);
            Assert.False(timeLimit.Active);
        }

        [Fact]
        public void IgnoredTagsAndInactiveRulesCostNoStar()
        {
            StarManager stars = MakeStars(out NoCollisionModifier noCollision, out TimeLimitModifier timeLimit, 1f);
            var events = stars.GetComponent<MissionModifierEvents>();
            // One frame passes before any event is raised.
            Engine.Frame(0.1f);

            // The rule is not active yet, so this wall hit costs nothing.
            events.RaiseEvent(new OnCollisionEvent(Hit("Wall")));
            noCollision.SetModifierActive();
            // Terrain and PalleteCarton hits are expected to be ignored even while the rule is
            // active.
            events.RaiseEvent(new OnCollisionEvent(Hit("Terrain")));
            events.RaiseEvent(new OnCollisionEvent(Hit("PalleteCarton")));
            // The 1 s time limit is never switched on, so 2 s passing costs nothing either.
            Engine.Run(2f, 0.25f);

            Assert.Equal(new[] { true, true, true }, States(stars));
            Assert.True(noCollision.Validate());
        }

        [Fact]
        public void BonusTicksTakeEveryStarWhoseTimeFromTheCatalogueIsReachedOnce()
        {
            // No star conditions are set in this test; BonusDataSetter is expected to take them
            // from the catalogue entry of the current mission.
            MissionInfoHandler.SetCurrentMission("Bonus 1");
            StarManager stars = Make<StarManager>();
            BonusObjective bonus = Make<BonusObjective>("Bonus", b =>
            {
                b.gameObject.AddComponent<StarRewardBinder>();
                b.gameObject.AddComponent<StarCounterEvents>();
                b.gameObject.AddComponent<BonusDataSetter>();
            });
            StarCounter counter = Make<StarCounter>(setup: c => c.Stars = new[] { HudStar(), HudStar(), HudStar() });
            // Deactivation events from the bonus drive the HUD counter's three stars.
            bonus.GetComponent<StarCounterEvents>().OnDeactivateStar.AddListener(counter.Deactivate);
            UITimer timer = Make<UITimer>("HUD timer");
            Engine.Frame(0.1f);
            // The timer is started only after one frame, once the parts have been set up.
            timer.StartTimer();

            // At 59.5 s the bonus still validates.
            Engine.Run(59.5f, 0.5f);
            Assert.True(bonus.Validate());
            // By 100 s only star one remains, and the bonus no longer validates.
            Engine.Run(40.5f, 0.5f);
            Assert.Equal(new[] { true, false, false }, States(stars));
            Assert.False(bonus.Validate());
            Engine.Run(2.1f, 0.1f);
            // After 2.1 s more, the lost stars have faded to alpha 0 and the last has moved to y =
            // -100, checked to three decimal places.
            Assert.Equal(new[] { 1f, 0f, 0f }, counter.Stars.Select(s => s.GetComponent<Image>().color.a));
            Assert.Equal(-100f, counter.Stars[2].GetComponent<RectTransform>().localPosition.y, 3);
        }

        [Fact]
        public void MissionCompleteShowsTheMissionWithItsStars()
        {
            // Mission 1's catalogue entry supplies the title, vehicle icon and objective texts
            // checked below.
            MissionInfoHandler.SetCurrentMission("Mission 1");
            MissionManager manager = MakeManager();
            MissionCompleteScreen screen = MakeScreen();
            manager.GetComponent<HudEvents>().OnShowMissionCompleteScreen.AddListener(screen.Show);
            // SaveSystem.Init runs after the static reset so the save is loaded afresh, and
            // MissionSave records the completion.
            SaveSystem.Init();
            manager.GetComponent<HudEvents>().OnShowMissionCompleteScreen.AddListener(Make<MissionSave>().OnMissionComplete);
            LoaderObjective objective = MakeObjective<LoaderObjective>(1);
            Engine.Run(0.2f, 0.1f);
            manager.QuestInfoComplete();
            Engine.Frame(0.1f);

            // The argument 2 fails the second star, which the screen then shows disabled.
            manager.GetComponent<StarRewardBinder>().StarFailedNonBoolGate(2);
            objective.Complete();

            Assert.True(screen.gameObject.activeSelf);
            Assert.Equal("Mission 1", screen.TitleLabel.text);
            Assert.Same(MissionInfoHandler.CurrentMissionData.VehicleIcon, screen.VehicleIcon.sprite);
            Assert.Equal("Dig the marked area", screen.Objective1Description.text);
            Assert.Equal("Finish without crashing", screen.Objective3Description.text);
            Assert.Equal(new[] { true, false, true }, new[] { screen.Objective1Star.enabled, screen.Objective2Star.enabled, screen.Objective3Star.enabled });
            Assert.True(screen.NextButton.gameObject.activeSelf);
            // Two of three stars earned gives a total of 2 and unlocks Mission 2.
            Assert.Equal(2, SaveSystem.GetTotalStars());
            Assert.True(SaveSystem.GetMissionByID("Mission 2").IsUnlocked);
        }

        [Fact]
        public void LastMissionHidesTheNextButton()
        {
            MissionCompleteScreen screen = MakeScreen();

            // Mission 3 is expected to be the last mission, so Next is hidden.
            screen.Show(new MissionComplete("Mission 3", "a", "b", "c", null, true, true, true));
            Assert.False(screen.NextButton.gameObject.activeSelf);
            screen.Show(new MissionComplete("Mission 1", "a", "b", "c", null, true, true, true));
            Assert.False(screen.NextButton.gameObject.activeSelf);
        }

        /// <summary>The mission complete panel, hidden until shown.</summary>
        private static MissionCompleteScreen MakeScreen()
        {
            MissionCompleteScreen screen = Make<MissionCompleteScreen>("MissionCompleteScreen", s =>
            {
                s.TitleLabel = new GameObject("Title").AddComponent<Text>();
                s.VehicleIcon = new GameObject("Vehicle").AddComponent<Image>();
                s.Objective1Description = new GameObject("Objective 1").AddComponent<Text>();
                s.Objective2Description = new GameObject("Objective 2").AddComponent<Text>();
                s.Objective3Description = new GameObject("Objective 3").AddComponent<Text>();
                s.Objective1Star = new GameObject("Star 1").AddComponent<Image>();
                s.Objective2Star = new GameObject("Star 2").AddComponent<Image>();
                s.Objective3Star = new GameObject("Star 3").AddComponent<Image>();
                s.NextButton = new GameObject("Next").AddComponent<Button>();
            });
            // The screen is hidden first so that activeSelf shows whether Show turned it on.
            screen.Hide();
            return screen;
        }

        /// <summary>The mission's manager object with its star, data and (unless hud is false) HUD parts, wired as the scene wires them.</summary>
        private static MissionManager MakeManager(float waitTime = 20f, bool hud = true)
        {
            return Make<MissionManager>("Mission", m =>
            {
                m.WaitTime = waitTime;
                m.gameObject.AddComponent<StarManager>();
                m.gameObject.AddComponent<StarRewardBinder>();
                if (hud)
                {
                    m.gameObject.AddComponent<HudEvents>();
                }
                var collector = m.gameObject.AddComponent<MissionDataCollector>();
                // UnityEvent listeners run in the order they were added: the data collector first,
                // then the events component.
                m.MissionComplete.AddListener(collector.CollectAndSend);
                // MissionManagerEvents is fetched with GetComponent, not added, so it must already
                // be on the object when setup runs.
                var events = m.GetComponent<MissionManagerEvents>();
                events.OnObjectiveInitialize.AddListener(m.SubscribeToManager);
                events.OnObjectiveStateChanged.AddListener(m.OnObjectiveComplete);
                events.QuestInformationComplete.AddListener(m.QuestInfoComplete);
                m.MissionStart.AddListener(events.StartMission);
                m.MissionComplete.AddListener(events.OnMissionComplete);
            });
        }

        private static T MakeObjective<T>(int order, bool global = false) where T : MissionObjective
        {
            // Each object is named by its order, such as "Objective 2"; global objectives use
            // order 0 in these tests.
            return Make<T>("Objective " + order, o => { o.objectiveOrder = order; o.GlobalObjective = global; });
        }

        /// <summary>
        /// The star part of a mission object: a no-collision rule bound to star one and a time limit
        /// bound to star two, their failures carried by the bus to the binder.
        /// </summary>
        private static StarManager MakeStars(out NoCollisionModifier noCollision, out TimeLimitModifier timeLimit, float seconds)
        {
            NoCollisionModifier collisionRule = Make<NoCollisionModifier>();
            // totalTimeSeconds is private, so the limit is set through reflection.
            TimeLimitModifier timeRule = Make<TimeLimitModifier>(setup: t => SetField(t, "totalTimeSeconds", seconds));
            StarManager stars = Make<StarManager>("Mission", s =>
            {
                var binder = s.gameObject.AddComponent<StarRewardBinder>();
                // The gate slots stand for stars one, two and three; the third is null, leaving
                // star three to the bonus.
                binder.Gates = new BoolGateBase[] { collisionRule, timeRule, null };
                var binderEvents = s.gameObject.AddComponent<BinderEvents>();
                binderEvents.ModifierFailed.AddListener(binder.StarFailed);
                // Modifier and bonus failures both go to the same StarFailed handler.
                binderEvents.BonusFailed.AddListener(binder.StarFailed);
                var modifierEvents = s.gameObject.AddComponent<MissionModifierEvents>();
                // Collisions raised on the modifier events reach only the collision rule; the time
                // rule fails from time passing alone.
                modifierEvents.OnCollision.AddListener(collisionRule.OnCollisionEnterEvent);
                collisionRule.ModifierFailed.AddListener(modifierEvents.OnModifierFailed);
                timeRule.ModifierFailed.AddListener(modifierEvents.OnModifierFailed);
            });
            noCollision = collisionRule;
            timeLimit = timeRule;
            return stars;
        }

        private static BonusObjective MakeBonus(float one, float two, float three)
        {
            // The three arguments are the star conditions, compared against elapsed time as in the
            // 60 versus 61 s case above.
            return Make<BonusObjective>("Bonus", b =>
            {
                b.StarOneCondition = one;
                b.StarTwoCondition = two;
                b.StarThreeCondition = three;
                b.gameObject.AddComponent<StarRewardBinder>();
                b.gameObject.AddComponent<StarCounterEvents>();
            });
        }

        /// <summary>
        /// The star needs a RectTransform and an Image, because the counter's fade and movement are
        /// read from them.
        /// </summary>
        private static GameObject HudStar()
        {
            var star = new GameObject("Star");
            star.AddComponent<RectTransform>();
            star.AddComponent<Image>();
            return star;
        }

        private static Collision Hit(string tag)
        {
            // The object's name and tag are both the given string, so rules can tell hits apart by
            // tag.
            var other = new GameObject(tag) { tag = tag };
            return new Collision(other.AddComponent<BoxCollider>(), Vector3.forward);
        }

        private static bool[] States(StarManager stars)
        {
            // The three flags come in star order, so the tests can compare them with one array.
            return new[] { stars.StarOneState, stars.StarTwoState, stars.StarThreeState };
        }

        private static void SetField(object target, string name, object value)
        {
            // Same lookup as in MenuTests: only a non-public field declared on the runtime type is
            // found, and a wrong name throws when SetValue is called on the null result.
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
