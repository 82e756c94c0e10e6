/*
 * Runs one step of a slider tutorial: the arrow stays visible only when a ShowTutorial instance
 * asks for it, then times how long the player holds the slider toward the lesson's side. Once that
 * time passes MaxTime it raises FinishedEvent, activates each NextArrow object and hides itself,
 * so the steps chain.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ArrowTutorial : MonoBehaviour
{
	[Serializable]
	public class BoolEvent : UnityEvent<bool>{}

	public ArcadeSlider ArcadeSlider;
	public bool ClampValue = false;
	public float MaxClamp;
	public float MinClamp = 0;

	[Space]
	public float MaxTime;
	public float _time;

	[Space]
	public bool SliderUp = false;

	[Space]
	public BoolEvent FinishedEvent;
	public GameObject[] NextArrow;

	protected bool _finished = false;

	private void Start()
	{
		var tutorial = ShowTutorial.instance;

		if (tutorial != null)
		{
			gameObject.SetActive(tutorial.ShowArrowTutorial);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	private void StartTutorial()
	{
		gameObject.SetActive(true);
	}

	private void OnEnable()
	{
		// Only the flag is reset; _time keeps its total, so a re-enabled arrow already past
		// MaxTime finishes on its first frame.
		_finished = false;
	}

	// Update is called once per frame
	void Update ()
	{
		// Time builds up only while the slider is held off centre in the lesson's direction: below the
		// middle with SliderUp, above it without.
		if (ArcadeSlider.Value01 != 0)
		{
			if (ArcadeSlider.value < 0.5f && SliderUp)
			{
				_time += Time.deltaTime;
			}
			else if (ArcadeSlider.value > 0.5f && !SliderUp)
			{
				_time += Time.deltaTime;
			}
		}

		if (ClampValue && ArcadeSlider != null)
		{
			// Keeps the knob within MinClamp..MaxClamp on every frame.
			ArcadeSlider.value = Mathf.Clamp(ArcadeSlider.value, MinClamp, MaxClamp);
		}

		if (_time > MaxTime && !_finished)
		{
			_finished = true;			
			if (FinishedEvent != null)
			{
				FinishedEvent.Invoke(true);
			}

			foreach(var arrow in NextArrow)
			{
				if (arrow != null)
				{
					arrow.SetActive(true);
				}
			}

			// Deactivating stops Update, ending this step.
			gameObject.SetActive(false);
		}
	}
}
