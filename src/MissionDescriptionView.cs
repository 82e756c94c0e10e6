/*
 * Shows a MissionData in UI labels, an icon and a locked marker. UpdateData takes in new data only
 * when its content differs, then redraws the view and passes the mission name to
 * MissionInfoHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDescriptionView : MonoBehaviour {

    public Text MissionDescriptionLabel;
    public Text FirstObjectiveDescriptionLabel;
    public Text SecondObjectiveDescriptionLabel;
    public Text ThirdObjectiveDescriptionLabel;
    public Image VehicleIcon;
    public GameObject LockedImage;

	private MissionData _data;

	public void SetCurrentMission() {
		MissionInfoHandler.SetCurrentMission(_data.MissionName);

		Debug.Log("SetCurrentMission - " + _data.MissionName);
	}

	public void UpdateData (object data) {

		var mData = data as MissionData;

		// This uses MissionData's value-based !=, so a new instance with the same names, texts and
		// bonus flag skips both the refresh and the SetCurrentMission call.
		if(_data != mData) {
			_data = mData;

			Refresh();
			SetCurrentMission();
		}
	}

	/// <summary>
	/// _data must be set first. Any UI target may be unassigned, and the helpers skip unassigned
	/// ones.
	/// </summary>
	public void Refresh () {

		UpdateLabel(MissionDescriptionLabel, _data.MissionDescription);
		UpdateLabel(FirstObjectiveDescriptionLabel, _data.FirstObjectiveDescription);
		UpdateLabel(SecondObjectiveDescriptionLabel, _data.SecondObjectiveDescription);
		UpdateLabel(ThirdObjectiveDescriptionLabel, _data.ThirdObjectiveDescription);
		UpdateImage(VehicleIcon, _data.VehicleIcon);
		// The lock overlay is active exactly when the mission is not unlocked.
		SetObjectState(LockedImage, !_data.IsUnlocked);
    }

	private void UpdateLabel (Text label, string message) {
		if(label != null) {
			label.text = message;
		}
	}

	private void UpdateImage (Image image, Sprite sprite) {
		if(image != null) {
			image.sprite = sprite;
		}
	}

	private void SetObjectState (GameObject obj, bool isEnabled) {
		if(obj != null) {
			obj.SetActive(isEnabled);
		}
	}
}
