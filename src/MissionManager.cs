/*
 * Runs the mission's objectives in ascending objectiveOrder. On Start, a coroutine finds the
 * lowest order, sets every ordered objective inactive, and waits for QuestInfoComplete or a
 * WaitTime timeout. It then activates the lowest-order objective and all global objectives, and
 * invokes MissionStart. Each OnObjectiveComplete call moves on to the next higher order, and when
 * none is left, MissionComplete is invoked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(MissionManagerEvents))]
public class MissionManager : MonoBehaviour {

    [Space(15)]
    public OnMissionCompleteEvent MissionComplete;
    public UnityEvent ObjectiveSwitchSoundPlay;
    public UnityEvent MissionStart;
    public List<MissionObjective> missionObjectives;
    public List<MissionObjective> globalObjectives;

    private int currentObjective;
    private bool _questInfoComplete = false;
    public float WaitTime = 20;

    [System.Serializable] public class OnMissionCompleteEvent : UnityEngine.Events.UnityEvent { }

    private void Start()
    {
        StartCoroutine(InitilizeObjectives());
    }

    public IEnumerator InitilizeObjectives()
    {
        // Because the flag is reset here at Start, a QuestInfoComplete call made before Start runs
        // is discarded.
        _questInfoComplete = false;
        // The one-frame yield lets SubscribeToManager calls made during the first frame reach the
        // lists before they are scanned.
        yield return null;
        currentObjective = int.MaxValue;

        foreach (var objective in missionObjectives)
        {
            // Orders must be unique. A duplicate throws, which ends this coroutine, so no
            // objective is activated and MissionStart is not invoked.
            if (missionObjectives.Exists(o => o != objective && o.objectiveOrder == objective.objectiveOrder))
            {
                throw new System.Exception("One or more mission objectives have the same objective order!");
            }
            if (objective.objectiveOrder < currentObjective)
            {
                currentObjective = objective.objectiveOrder;
            }
        }

        foreach (var objective in missionObjectives)
        {
            objective.SetObjectiveState(MissionObjectiveState.Inactive);
        }

        float waitTime = 0;

        // With WaitTime set to 20, the loop gives up about 20 seconds after it starts, measured by
        // summing frame times.
        while (!_questInfoComplete)
        {
            yield return null;
            waitTime += Time.deltaTime;
            if (waitTime > WaitTime)
            {
                break;
            }

        }

        foreach (var objective in missionObjectives)
        {
            if (objective.objectiveOrder == currentObjective)
            {
                objective.SetObjectiveState(MissionObjectiveState.Active);
            }
        }

        foreach (var objective in globalObjectives)
        {
            objective.SetObjectiveState(MissionObjectiveState.Active);
        }


        if (MissionStart != null)
            MissionStart.Invoke();

    }

    public void QuestInfoComplete()
    {
        _questInfoComplete = true;
    }

    public void SubscribeToManager(MissionObjective objective)
    {
        if (!objective.GlobalObjective)
        {
            missionObjectives.Add(objective);
        }
        else
        {
            globalObjectives.Add(objective);
        }
    }

    /// <summary>
    /// Finds the smallest order above the previous one: with orders 1, 3 and 7, completing order 1
    /// activates order 3. It does not check which objective finished, so each call advances one
    /// step.
    /// </summary>
    public void OnObjectiveComplete()
    {
        int prevObjective = currentObjective;
        currentObjective = int.MaxValue;

        foreach (var objective in missionObjectives)
        {
            if (objective.objectiveOrder > prevObjective && currentObjective > objective.objectiveOrder)
            {
                currentObjective = objective.objectiveOrder;
            }
        }

        // int.MaxValue means no higher order was found. This also happens on the first call when
        // there are no ordered objectives.
        if (currentObjective == int.MaxValue)
        {
            OnMissionComplete();
            return;
        }

        foreach (var objective in missionObjectives)
        {
            if (objective.objectiveOrder == currentObjective)
            {
                objective.SetObjectiveState(MissionObjectiveState.Active);
            }
        }

        if (ObjectiveSwitchSoundPlay != null)
            ObjectiveSwitchSoundPlay.Invoke(); 
    }

    protected virtual void OnMissionComplete()
    {
        if (MissionComplete != null)
            MissionComplete.Invoke();
    }

}
