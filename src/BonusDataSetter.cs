/*
 * On Awake it takes the current mission's name, looks up that mission's bonus entry in
 * MissionItemRepository, and copies the three star thresholds into a BonusObjective on the same
 * object. If there is no BonusObjective it does nothing.
 */
using UnityEngine;

public class BonusDataSetter : MonoBehaviour
{
    private void Awake()
    {
        BonusObjective bo = GetComponent<BonusObjective>();

        if (bo != null)
        {
            MissionData md = MissionInfoHandler.CurrentMissionData;

            MissionItemRepository mir = new MissionItemRepository();

            MissionItemRepository.BonusData data = mir.GetBonusDataByName(md.MissionName);

            Debug.Log(data.Name);

            bo.StarOneCondition = data.Star1;
            bo.StarTwoCondition = data.Star2;
            bo.StarThreeCondition = data.Star3;
        }
    }


}
