/*
 * Records a completed mission. It turns the three objective stars into a star value and unlocks
 * the next mission and the stars through SaveSystem. A bonus mission finished with the third star
 * also unlocks the next bonus skin. For that, it reads the bonus skin's ID from the skin
 * repository, the unlock order from the player data repository and the vehicle IDs already
 * unlocked from the save, then announces the newly unlocked ID.
 */
using UnityEngine;
using UnityEngine.Events;

public class MissionSave : MonoBehaviour
{
    public const int BonusSkinIndex = 1;

    [System.Serializable]
    public class SkinUnlockedEvent : UnityEvent<string> { }

    public SkinUnlockedEvent OnSkinUnlocked;

    public void OnMissionComplete(MissionComplete missionCompleteData)
    {
        MissionData missionData = MissionInfoHandler.CurrentMissionData;

        string title = missionCompleteData.Title;
        bool star1 = missionCompleteData.ShowObjective1Star;
        bool star2 = missionCompleteData.ShowObjective2Star;
        bool star3 = missionCompleteData.ShowObjective3Star;

        int starValue = GetStarValue(star1, star2, star3);

        // Progress is saved before the current mission is checked for null, so it is stored even
        // if that check then throws.
        SaveSystem.UnlockNextMission(missionCompleteData.Title);
        SaveSystem.UnlockStar(title, starValue);

        if (missionData == null)
        {
            throw new System.NullReferenceException("missionData");
        }

        // Only the third star is needed here, whatever the first two are.
        if (missionData.IsBonus && star3)
        {
            UnlockBonusSkin();
        }
    }

    private void UnlockBonusSkin()
    {
        string id = GetBonusSkinID();

        string[] order = GetSkinOrderList();

        SkinOrderUnlock skinOrderUnlock = new SkinOrderUnlock(order);

        string[] unLockedSkins = GetUnlockedSkins(id);

        // Picks the next ID in the order, given those already unlocked. That ID is saved and
        // passed to listeners as it is.
        string newUnLockSkinID = skinOrderUnlock.GetNextUnlock(unLockedSkins);
            
        SaveSystem.UnlockSkinByID(id, newUnLockSkinID);

        if(OnSkinUnlocked != null)
        {
            OnSkinUnlocked.Invoke(newUnLockSkinID);
        }

    }

    private string GetBonusSkinID()
    {
        var skinRepository = new SkinProgressDataItemRepository();
        if (skinRepository == null)
        {
            throw new System.NullReferenceException("skinRepository");
        }

        // The bonus skin sits at the fixed repository index BonusSkinIndex.
        SkinProgressData skinData = skinRepository.GetDataByIndex(BonusSkinIndex);
        if(skinData == null)
        {
            throw new System.NullReferenceException("skinData");
        }

        return skinData.ID;
    }

    private string[] GetSkinOrderList()
    {
        var playerDataRepository = new PlayerDataItemRepository();
        return playerDataRepository.GetBonusSkinOrder();
    }

    private string[] GetUnlockedSkins(string id)
    {
        var skin = SaveSystem.GetSkinByID(id);
        return skin.VehicleIDs;
    }

    private int GetStarValue(bool star1, bool star2, bool star3)
    {
        // Adds the constant for each earned star. For example, stars 1 and 3 give FirstStar +
        // ThirdStar.
        return (star1 ? SaveSystem.FirstStar : 0) + (star2 ? SaveSystem.SecondStar : 0) + (star3 ? SaveSystem.ThirdStar : 0);
    }
}
