/*
 * Plain data for the mission-complete screen: a title, three objective texts with a star flag for
 * each, and a vehicle icon, all read field by field by MissionCompleteScreen.Show.
 */
using UnityEngine;

public class
    MissionComplete
{
    public const string Default_Title = "GREAT JOB!";

    public string Title;

    public string Objective1Description;

    public bool ShowObjective1Star;

    public string Objective2Description;

    public bool ShowObjective2Star;

    public string Objective3Description;

    public bool ShowObjective3Star;

    public Sprite VehicleIcon;

    /// <summary>
    /// Leaves every field at its default value: null strings and sprite, and false star flags.
    /// </summary>
    public MissionComplete()
    {
       
    }

    /// <summary>
    /// Sets Title to Default_Title. MissionCompleteScreen.Show also compares Title with the last
    /// mission's name to decide whether to hide the Next button.
    /// </summary>
    public MissionComplete(string objective1, string objective2,  string objective3, Sprite vehicleIcon, bool showStar1, bool showStar2, bool showStar3)
        : this(Default_Title,objective1,objective2, objective3, vehicleIcon, showStar1, showStar2, showStar3)
    {
        
    }

    public MissionComplete(string title, string objective1, string objective2, string objective3, Sprite vehicleIcon, bool showStar1, bool showStar2, bool showStar3)
    {
        this.Title = title;
        this.Objective1Description = objective1;
        this.Objective2Description = objective2;
        this.Objective3Description = objective3;
        this.VehicleIcon = vehicleIcon;
        this.ShowObjective1Star = showStar1;
        this.ShowObjective2Star = showStar2;
        this.ShowObjective3Star = showStar3;
    }
}
