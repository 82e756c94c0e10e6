/*
 * Keeps a UI toggle in step with the stored "Arcade" preference and broadcasts each change through
 * VehicleControllerEvents.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetArcadeControls : MonoBehaviour {

	public Toggle toggle;

	// Use this for initialization
	void Start () 
	{
		var isArcade = PlayerPrefs.GetInt ("Arcade");
		if (toggle != null) {
			// A stored 0 means arcade is on, and an unset key reads as 0, so arcade is the
			// default.
			if (isArcade == 0) {
				toggle.isOn = true;
			} else {
				toggle.isOn = false;
			}
		}
	}
	
	public void UseArcadeControls(bool useArcade)
	{
		if (useArcade) {
			PlayerPrefs.SetInt ("Arcade", 0);
		} else {
			PlayerPrefs.SetInt ("Arcade", 1);
		}
		VehicleControllerEvents.ToggleArcadeControls(PlayerPrefs.GetInt("Arcade"));
	}
}
