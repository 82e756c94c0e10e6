/*
 * Fills in and shows the mission-complete panel from a MissionComplete. The labels get the texts,
 * the icon image gets the sprite, and each star image is enabled or disabled by its flag. After
 * activating the panel, it asks MissionItemRepository for the last mission and hides the Next
 * button when the title equals that mission's name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MissionCompleteScreen : MonoBehaviour
{
    public Text TitleLabel;
    public Text Objective1Description;
    public Text Objective2Description;
    public Text Objective3Description;
    public Image VehicleIcon;
    public Image Objective1Star;
    public Image Objective2Star;
    public Image Objective3Star;
    public Button NextButton;

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Show(MissionComplete missionComplete)
    {
        // Null data throws, while missing component references are skipped by the three helpers
        // below.
        if (missionComplete == null)
        {
            throw new ArgumentNullException("missionComplete");
        }

        UpdateLabel(this.TitleLabel, missionComplete.Title);
        UpdateLabel(this.Objective1Description, missionComplete.Objective1Description);
        UpdateLabel(this.Objective2Description, missionComplete.Objective2Description);
        UpdateLabel(this.Objective3Description, missionComplete.Objective3Description);

        UpdateSprite(this.VehicleIcon, missionComplete.VehicleIcon);

        this.SetImageState(this.Objective1Star, missionComplete.ShowObjective1Star);
        this.SetImageState(this.Objective2Star, missionComplete.ShowObjective2Star);
        this.SetImageState(this.Objective3Star, missionComplete.ShowObjective3Star);

        this.gameObject.SetActive(true);

        MissionItemRepository repository = new MissionItemRepository();
        MissionData lastMission = repository.GetLastMission();
        Debug.Log("Last Mission : " + (lastMission != null ? lastMission.MissionName : null));
        // Nothing here turns NextButton back on, so once hidden it stays hidden for later Show
        // calls on this object. A null last mission leaves the button as it is.
        if (lastMission != null)
        {
            if (missionComplete.Title == lastMission.MissionName)
            {
                if (NextButton != null)
                {
                    NextButton.gameObject.SetActive(false);
                }
            }
        }
    }

    private void UpdateLabel(Text label, string message)
    {
        if (label != null)
        {
            label.text = message;
        }
    }

    private void UpdateSprite(Image image, Sprite sprite)
    {
        if (image != null)
        {
            image.sprite = sprite;
        }
    }

    private void SetImageState(Image image, bool isEnabled)
    {
        if (image != null)
        {
            image.enabled = isEnabled;
        }
    }
}
