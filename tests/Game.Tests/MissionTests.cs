using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Game.Tests
{
    public class MissionTests : EngineTest
    {
        [Fact]
        public void ObjectivesBecomeActiveInOrderAndTheLastCompletesTheMission()
        {
            MissionManager manager = MakeManager();
            int started = 0, completed = 0;
            MissionStartController startController = Make<MissionStartController>(setup: c => c.OnMissionStarted = new UnityEvent());
            startController.OnMissionStarted.AddListener(() => started++);
            manager.MissionComplete.AddListener(() => completed++);
            LoaderObjective third = MakeObjective<LoaderObjective>(3);
            LoaderObjective first = MakeObjective<LoaderObjective>(1);
            LoaderObjective second = MakeObjective<LoaderObjective>(2);
            BulldozerObjective global = MakeObjective<BulldozerObjective>(0, true);

            Engine.Run(0.2f, 0.1f);
            Assert.Equal(MissionObjectiveState.Inactive, first.ObjectiveState);
            manager.GetComponent<MissionManagerEvents>().RaiseEvent(new OnMissionQuestInformationCompleteEvent());
            Engine.Frame(0.1f);
            Assert.Equal(1, started);
            Assert.Equal(MissionObjectiveState.Active, first.ObjectiveState);
            Assert.Equal(MissionObjectiveState.Active, global.ObjectiveState);
            Assert.Equal(MissionObjectiveState.Inactive, second.ObjectiveState);

            first.Complete();
            Assert.Equal(MissionObjectiveState.Active, second.ObjectiveState);
            Assert.Equal(MissionObjectiveState.Inactive, third.ObjectiveState);
            second.Complete();
            Assert.Equal(MissionObjectiveState.Active, third.ObjectiveState);
            Assert.Equal(0, completed);
            third.Complete();
            Assert.Equal(MissionObjectiveState.Complete, third.ObjectiveState);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void TwoObjectivesWithTheSameOrderStopTheMission()
        {
            MissionManager manager = MakeManager();
            manager.missionObjectives.Add(MakeObjective<LoaderObjective>(1));
            manager.missionObjectives.Add(MakeObjective<LoaderObjective>(1));

            IEnumerator routine = manager.InitilizeObjectives();
            routine.MoveNext();
            Exception e = Assert.Throws<Exception>(() => routine.MoveNext());
            Assert.Contains("same objective order", e.Message);
        }

        [Fact]
        public void MissionStartsAfterWaitTimeWithoutQuestInformation()
        {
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
            first.StartHandler += () => starts++;
            first.FinishHandler += () => finishes++;
            Engine.Run(0.2f, 0.1f);
            manager.QuestInfoComplete();
            Engine.Frame(0.1f);

            second.Complete();
            Assert.Equal(MissionObjectiveState.Inactive, second.ObjectiveState);
            Assert.Equal(MissionObjectiveState.Active, first.ObjectiveState);
            first.Complete();
            first.Complete();
            Assert.Equal(1, starts);
            Assert.Equal(1, finishes);
            Assert.Equal(MissionObjectiveState.Active, second.ObjectiveState);
        }

        /// <summary>The mission's manager object, wired as the scene wires it.</summary>
        private static MissionManager MakeManager(float waitTime = 20f)
        {
            return Make<MissionManager>("Mission", m =>
            {
                m.WaitTime = waitTime;
                m.missionObjectives = new List<MissionObjective>();
                m.globalObjectives = new List<MissionObjective>();
                m.MissionStart = new UnityEvent();
                m.MissionComplete = new MissionManager.OnMissionCompleteEvent();
                var events = m.GetComponent<MissionManagerEvents>();
                events.OnObjectiveInitialize = new MissionManagerEvents.MissionObjectiveInitializedEvent();
                events.OnObjectiveInitialize.AddListener(m.SubscribeToManager);
                events.OnObjectiveStateChanged = new UnityEvent();
                events.OnObjectiveStateChanged.AddListener(m.OnObjectiveComplete);
                events.QuestInformationComplete = new UnityEvent();
                events.QuestInformationComplete.AddListener(m.QuestInfoComplete);
                m.MissionStart.AddListener(events.StartMission);
                m.MissionComplete.AddListener(events.OnMissionComplete);
            });
        }

        private static T MakeObjective<T>(int order, bool global = false) where T : MissionObjective
        {
            return Make<T>("Objective " + order, o => { o.objectiveOrder = order; o.GlobalObjective = global; });
        }
    }
}
