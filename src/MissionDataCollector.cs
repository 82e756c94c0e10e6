/*
 * Builds the data for the mission-complete screen from star states and the current mission data,
 * then hands it to HudEvents. Components are looked up on the same object in Start, so a
 * CollectAndSend call made before Start sends nothing.
 */
using UnityEngine;

public class MissionDataCollector : MonoBehaviour {

    StarManager sm;
    MissionManager mm;
    MissionManagerEvents mme;
    HudEvents he;

    private void Start()
    {
        sm = GetComponent<StarManager>();
        mm = GetComponent<MissionManager>();
        mme = GetComponent<MissionManagerEvents>();
        he = GetComponent<HudEvents>();
    }

    /// <summary>
    /// Nothing is sent without MissionManagerEvents or HudEvents. Without a StarManager or current
    /// mission data, the matching screen fields keep their defaults.
    /// </summary>
    public void CollectAndSend()
    {
        if (mme == null || he == null)
        {
            return;
        }

        MissionComplete mc = new MissionComplete();

        MissionData md = MissionInfoHandler.CurrentMissionData;

        if (sm != null)
        {
            mc.ShowObjective1Star = sm.StarOneState;
            mc.ShowObjective2Star = sm.StarTwoState;
            mc.ShowObjective3Star = sm.StarThreeState;
        }

        // Objective descriptions also need a MissionManager on the object, unlike the title and
        // vehicle icon below, which need only the mission data.
        if (mm != null && md != null)
        {
            mc.Objective1Description = md.FirstObjectiveDescription;
            mc.Objective2Description = md.SecondObjectiveDescription;
            mc.Objective3Description = md.ThirdObjectiveDescription;

        }

        if (md != null)
        {
            mc.Title = md.MissionName;
            mc.VehicleIcon = md.VehicleIcon;

        }

        he.ShowMissionCompleteScreen(mc);
    }


}
