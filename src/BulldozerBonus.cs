/*
 * Turns every child of DestroyablesRoot into a target the player knocks down, and counts the hits
 * toward a bonus. Awake gives each child a collision trigger and a destroy component, both
 * filtered to the "Player" tag, and routes the trigger to OnHit. Awake can also hang an indicator
 * above each child. Start builds the counter UI under the HUD and shows "Count/Max". Each hit
 * lowers Count, refreshes the display and raises FinishHandler once Count reaches zero.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BulldozerBonus : MonoBehaviour, IBonusObjectiveHandler
{
  public Transform DestroyablesRoot;

  public int Count;
  public int Max;

  public GameObject UIPrefab;

  public GameObject TargetIndicator;

  public event Action FinishHandler;
  private GameObject UI;
  private IDisplayTextSetter uiText;


  private void Awake()
  {
    // Both values start at the child count, so a root with 5 children first shows "5/5".
    Count = Max = DestroyablesRoot.childCount;

    // Kind of hacky, we shouldn't be initializing logic and display things here, but we don't know when other components come into play
    for (int i = 0; i < DestroyablesRoot.childCount; i++)
    {
      GameObject child = DestroyablesRoot.GetChild(i).gameObject;

      GenericCollisionTrigger trigger = child.AddComponent<GenericCollisionTrigger>();
      DestroyOnCollision destroyComponent = child.AddComponent<DestroyOnCollision>();

      trigger.CollisionHandler.AddListener(OnHit);

      trigger.TagMask = "Player";
      destroyComponent.TagMask = "Player";
      trigger.OneShot = true;

      if (TargetIndicator != null)
      {
        GameObject indicatorInst = Instantiate(TargetIndicator);
        indicatorInst.transform.SetParent(child.transform, false);

        Renderer childRenderer = child.GetComponent<Renderer>();

        if (childRenderer == null)
        {
          childRenderer = child.GetComponentInChildren<Renderer>();
        }

        if (childRenderer != null)
        {
          // The world-space lift is half the renderer's height plus one unit, so a renderer with
          // extents.y of 2 puts the indicator 3 units above where it was placed.
          indicatorInst.transform.position += new Vector3(0.0f, childRenderer.bounds.extents.y + 1.0f, 0.0f);
        }
      }
    }
  }

	// Use this for initialization
	void Start () {

    if (UIPrefab != null)
    {
      UI = Instantiate(UIPrefab);

      GameObject root = GameObject.FindGameObjectWithTag("HUD");

      if(root != null)
      {
        // With no object tagged "HUD", the UI instance stays unparented at the scene root.
        UI.transform.SetParent(root.transform.FindChild("AUX"), false);
      }

      uiText = UI.GetComponent<IDisplayTextSetter>();
    }

    if (uiText != null)
    {
      uiText.SetDisplay(Count + "/" + Max);
    }

  }

  private void OnHit(GameObject col)
  {
    --Count;

    // This checks for exactly zero, so FinishHandler fires only on the hit that brings Count to
    // zero.
    if(Count == 0 && FinishHandler != null)
    {
      FinishHandler();
    }

    if (uiText != null)
    {
      uiText.SetDisplay(Count + "/" + Max);
    }
  }
}
