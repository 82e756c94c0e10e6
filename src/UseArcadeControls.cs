/*
 * Shows either the arcade or the advanced control object, choosing from the stored "Arcade"
 * preference on Awake and again whenever VehicleControllerEvents reports a change.
 */
using UnityEngine;

public class UseArcadeControls : MonoBehaviour {

	public GameObject AdvancedControls;
	public GameObject ArcadeControls;
	bool useArcade; 

	void Awake()
	{
		if (PlayerPrefs.GetInt ("Arcade") == 0) {
			useArcade = true;
		} else {
			useArcade = false;
		}
 
		SetControls ();

		// The handler is removed in OnDestroy so the static event does not keep calling a
		// destroyed object.
		VehicleControllerEvents.OnToggleArcadeControls += OnToggleArcadeControls;
	}
	void OnDestroy()
	{
		VehicleControllerEvents.OnToggleArcadeControls -= OnToggleArcadeControls;
	}
	void SetControls()
	{
		if (useArcade) {
			ArcadeControls.SetActive (true);
			AdvancedControls.SetActive (false);
		} else {
			ArcadeControls.SetActive (false);
			AdvancedControls.SetActive (true);
		}
	}
	void OnToggleArcadeControls(int arcadeSetting)
	{
		if (arcadeSetting == 0) {
			useArcade = true;
		} else {
			useArcade = false;
		}
		SetControls ();
	}
}
