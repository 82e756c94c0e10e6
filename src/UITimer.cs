/*
 * Shows the base timer's formatted time in a Text on the same object each frame, falling back to
 * "00:00" while that string is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Timers;

public class UITimer : TimerBase
{
	private Text _label;

    private string Default_Value = "00:00";
	private void Awake()
	{
		if (_label == null)
		{
			_label = GetComponent<Text>();
		}
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (_label != null)
		{
		    _label.text = _formattedCurrentTime != string.Empty ? _formattedCurrentTime : Default_Value;
		}
	}
}
