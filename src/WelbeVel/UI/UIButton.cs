/*
 * Unity button component that receives pointer events and forwards each one to a list of
 * ButtonBehaviour components, then fires its own UnityEvent if the button is interactable. Awake
 * fills in a default target and graphic, copies the shared references into every behaviour, calls
 * Ini on each, and then pushes the starting interactable state. The property setters forward new
 * references or state to the behaviours. Each behaviour chooses which events it receives through
 * its advancedSettings flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace WelbeVel.UI
{
	[DisallowMultipleComponent]
	[AddComponentMenu("WelbeVel/UI/Button", 30)]
	public class UIButton : MonoBehaviour,

		IPointerDownHandler,
		IPointerUpHandler,
		IPointerClickHandler,
		IPointerEnterHandler,
		IPointerExitHandler
	{
		/// <summary>
		/// Backing field for Interactable. Writing it directly skips OnInteractable, so behaviours
		/// are not told of the change.
		/// </summary>
		[SerializeField]
		public bool interactable = true;

		/// <summary>
		/// Null entries are allowed, and every loop over this list skips them.
		/// </summary>
		public List<ButtonBehaviour> buttonBehaviours = new List<ButtonBehaviour>();

		/// <summary>
		/// When true, each click flips Selected before the click reaches the behaviours.
		/// </summary>
		public bool toggle;

		[SerializeField]
		protected bool selected;

		[SerializeField]
		protected Graphic graphic;

		[SerializeField]
		protected Transform target;

		[SerializeField]
		protected RectTransform rect;

		[SerializeField]
		protected Text text;

		public UnityEvent onClick;
		public UnityEvent onDown;
		public UnityEvent onUp;
		public UnityEvent onEnter;
		public UnityEvent onExit;

		public UnityEvent onBeginDrag;
		public UnityEvent onDrag;
		public UnityEvent onEndDrag;


		#region auto properties
		public bool Interactable
		{ 
			get { return interactable;	}
			set
			{
				if(interactable != value)
				{
					interactable = value;
					OnInteractable(value);
				}
			}
		}
		public Graphic Graphic
		{
			get { return graphic; }
			// Behaviours are updated only when the value differs, but the field is assigned either
			// way. Target, Rect and Text follow the same pattern.
			set
			{
				if (graphic != value)
				{
					foreach (ButtonBehaviour behaviour in buttonBehaviours)
					{
						if (behaviour == null) continue;
						behaviour.Graphic = value;
					}
				}

				graphic = value;
			}
		}
		public Transform Target
		{
			get { return target; }
			set
			{
				if (target != value)
				{
					foreach (ButtonBehaviour behaviour in buttonBehaviours)
					{
						if (behaviour == null) continue;
						behaviour.Target = value;
					}
				}

				target = value;
			}
		}
		public RectTransform Rect
		{
			get { return rect; }
			set
			{
				if (rect != value)
				{
					foreach (ButtonBehaviour behaviour in buttonBehaviours)
					{
						if (behaviour == null) continue;
						behaviour.Rect = value;
					}
				}

				rect = value;
			}
		}
		public Text Text
		{
			get { return text; }
			set
			{
				if (text != value)
				{
					foreach (ButtonBehaviour behaviour in buttonBehaviours)
					{
						if (behaviour == null) continue;
						behaviour.Text = value;
					}
				}

				text = value;
			}
		}

		public bool Selected
		{
			get { return selected; }
			// OnSelected runs only on a real change, so setting the same value twice notifies
			// behaviours once.
			set
			{
				if (selected != value)
				{
					selected = value;
					OnSelected();
				}
			}
		}	

		#endregion

		/// <summary>
		/// Target must be resolved first because the graphic lookup reads it. The graphic comes
		/// from Target, falling back to this object.
		/// </summary>
		protected virtual void Awake()
		{
			if (Target == null)
			{
				Target = transform;
			}
			if (Graphic == null)
			{
				Graphic = Target.GetComponent<Graphic>();
			}
			if(Graphic == null)
			{
				Graphic = GetComponent<Graphic>();
			}

			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour == null) continue;

				// An existing owner link is kept, so a behaviour already tied to another button
				// stays tied to it.
				if (behaviour.UIButton == null)
				{
					behaviour.UIButton = this;
				}
				behaviour.Graphic = graphic;
				behaviour.Target = target;
				behaviour.Rect = rect;
				behaviour.Text = text;
				// Ini runs after every reference is copied, so it sees the final graphic, target,
				// rect and text.
				behaviour.Ini();
			}

			// The Interactable setter only fires on change, so the starting state has to be pushed
			// here explicitly.
			OnInteractable(interactable);
		}
		/// <summary>
		/// Behaviour components in the list are destroyed along with the button.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if (buttonBehaviours == null) return;

			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour != null)
					Destroy(behaviour);
			}
		}
		protected virtual void OnSelected()
		{
			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour == null) continue;

				behaviour.OnSelected();
			}
		}

		protected virtual void OnInteractable(bool value)
		{
			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour == null) continue;

				// Behaviours opt in to interactable changes through UseInteractable.
				if(behaviour.advancedSettings.UseInteractable)
				{
					behaviour.OnInteractable(value);
				}
			}
		}

		#region Event system handlers

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (toggle)
			{
				Selected = !Selected;
			}

			// Behaviours receive pointer events even when the button is not interactable. Only the
			// UnityEvent below is gated.
			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour == null) continue;
				if (!behaviour.advancedSettings.UsePointerClick) continue;

				behaviour.OnPointerClick(eventData); ;
			}

			if (onClick != null && interactable)
			{
				onClick.Invoke();
			}
		}
		/// <summary>
		/// The null default lets code simulate a press, and behaviours then receive a null
		/// eventData.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData = null)
		{
			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour == null) continue;
				if (!behaviour.advancedSettings.UsePointerDown) continue;

				behaviour.OnPointerDown(eventData);
			}

			if (onDown != null && interactable)
			{
				onDown.Invoke();
			}
		}
		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour == null) continue;
				if (!behaviour.advancedSettings.UsePointerEnter) continue;

				behaviour.OnPointerEnter(eventData);
			}

			if (onEnter != null && interactable)
			{
				onEnter.Invoke();
			}
		}
		public virtual void OnPointerExit(PointerEventData eventData)
		{
			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour == null) continue;
				if (!behaviour.advancedSettings.UsePointerExit) continue;

				behaviour.OnPointerExit(eventData);
			}

			if (onExit != null && interactable)
			{
				onExit.Invoke();
			}
		}
		public virtual void OnPointerUp(PointerEventData eventData = null)
		{
			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour == null) continue;
				if (!behaviour.advancedSettings.UsePointerUp) continue;

				behaviour.OnPointerUp(eventData);
			}

			if (onUp != null && interactable)
			{
				onUp.Invoke();
			}
		}

		/// <summary>
		/// Unity calls Reset in the editor, where Destroy cannot be used, so the behaviours are
		/// removed with DestroyImmediate.
		/// </summary>
		public virtual void Reset()
		{
			if (buttonBehaviours == null) return;

			foreach (ButtonBehaviour behaviour in buttonBehaviours)
			{
				if (behaviour != null)
					DestroyImmediate(behaviour);
			}
		}
		#endregion
	}

}
