 /*
  * Runs a mission step in which the player pours cement up to a marked height. While CementStart
  * has set the pouring flag and CementEnd has not cleared it, Update raises the cement at a fixed
  * rate and reports progress as a 0–1 fraction. It turns the markers green once the cement enters
  * the good band, and drops the star bonus if the cement rises past the band's top. CementEnd
  * completes the objective only if the cement is above the band's bottom. ObjectiveActive switches
  * vehicle controls, resets progress and points the camera at this objective.
  */
 using DG.Tweening;
using DG.Tweening.Core;
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Objective logic for pouring cement up to a marked height.
/// </summary>
public class CementObjective : MissionObjective
{
    #region events

    [Serializable]
    public class OnChangeControlTypeEvent
        : UnityEvent<VehicleControlType>
    {
    }

    [SerializeField]
    public OnChangeControlTypeEvent SetControlTypeEvent;


    [Serializable]
    public class OnCementProgressEvent
        : UnityEvent<float>
    {
    }

    [Space(15)]
    public OnCementProgressEvent CementProgress;

    [Serializable]
    public class OnCementCompleteEvent
        : UnityEvent
    {
    }

    [Space(15)]
    public OnCementCompleteEvent CementComplete;

    #endregion

    #region cement
    //used for tweaking the time of the cement pour
    public float totalCementTimeSeconds = 4.0f;
    // if player is pouring cement, true
    private bool pouring;
    //total time invested in pouring the cement
    public float currentCementProgress;

    //if the cement ends sucssessfully, true
    private bool pouringComplete;

    //the cement


    public Transform cementObject;


    //used to control speed of cement adition
    private float cementStartHeight;
    /// <summary>
    /// This is a local-space y value, compared against cementObject.localPosition.y.
    /// </summary>
    public float cementMaxHeight;

    public Transform cementGoodMarker;
    public float cementGoodHeight;

    //defines where in the cement pile is a good star time
    public float cementGoodRange;

    private float cementRange;
    /// <summary>
    /// Rise in units per second, chosen so a pour from start height to max takes
    /// totalCementTimeSeconds.
    /// </summary>
    private float cementStep;

    //if cement fell too much once and didn't rise above... 
    private bool hasStar;

    private Color fillLevelIncomplete = Color.yellow;
    private Color fillLevelGood = Color.green;

    public Transform cameraTarget;

    public MeshRenderer[] goodMarkers;

    #endregion
  

    #region behaviors
  protected override void Start()
  {
    base.Start();


    cementStartHeight = cementObject.transform.localPosition.y;
    cementRange = cementMaxHeight - cementStartHeight;
    // For example, a start height of 0, a max of 2 and 4 seconds give a range of 2 and a step of
    // 0.5 units per second.
    cementStep = cementRange / totalCementTimeSeconds ;
    hasStar = true;

    // Only y is moved to the good height, and the marker keeps its own x and z.
    cementGoodMarker.localPosition = new Vector3(cementGoodMarker.localPosition.x, cementGoodHeight, cementGoodMarker.localPosition.z);
    SetMarkerColor( fillLevelIncomplete );
  }
    #endregion
    #region Editor

    protected virtual void OnDrawGizmos()
    {
      Gizmos.DrawIcon( new Vector3( transform.position.x, transform.position.y + 1.0f, transform.position.z ), "icon_cement.png", true );
    }

  #endregion

  private void SetMarkerColor( Color c )
  {
    foreach (MeshRenderer mr in goodMarkers)
    {
      mr.material.color = c;
    }
  }
  private void Update()
  {
    if (pouring)
    {
      currentCementProgress += Time.deltaTime;
      // Clamped so the fraction passed to CementProgress never exceeds 1.
      currentCementProgress = Mathf.Min(currentCementProgress, totalCementTimeSeconds);

      // The height is checked before the move, so the last frame can carry the cement slightly
      // past cementMaxHeight.
      if (cementObject.localPosition.y < cementMaxHeight)
      {
        cementObject.localPosition = new Vector3( cementObject.localPosition.x, cementObject.localPosition.y + (cementStep * Time.deltaTime), cementObject.localPosition.z );

        // With cementGoodHeight 1.5 and cementGoodRange 0.2, the markers turn green once the
        // cement is above 1.3.
        if( cementObject.localPosition.y > ( cementGoodHeight - cementGoodRange ) )
        {
          SetMarkerColor( fillLevelGood );
        }

        if (hasStar)
        {
          // With those same numbers, passing 1.7 loses the star, and clearing hasStar keeps
          // OnBonusFailed from being raised again.
          if (cementObject.localPosition.y > cementGoodHeight + cementGoodRange)
          {
            hasStar = false;
            OnBonusFailed();
            print("failed cement star");
          }
        }

      }

      if (CementProgress != null)
      {
          // This is raised every frame while pouring, even after the cement has stopped at max
          // height.
          CementProgress.Invoke(currentCementProgress / totalCementTimeSeconds);
      }
    }
  }

  public void CementStart()
  {
    pouring = true;
  }
  public void CementEnd()
  {
    pouring = false;

    
    // Only the lower bound matters here, so an overfilled pour still completes the objective, just
    // without the star message.
    if (cementObject.localPosition.y > ( cementGoodHeight -  cementGoodRange) )
    {
        if (CementComplete != null)
        {
            CementComplete.Invoke();
        }
      pouringComplete = true;
      print("hello end mission");
      SetToComplete();

      if( cementObject.localPosition.y < cementGoodHeight + cementGoodRange )
      {
        print("cement star success!");
      }
    }

  }

  protected override void ObjectiveInactive()
  {
    base.ObjectiveInactive();
  }

  protected override void ObjectiveActive()
  {
    if (SetControlTypeEvent != null)
    {
      SetControlTypeEvent.Invoke(VehicleControlType.Opperatable);
    }

    base.ObjectiveActive();

    // Progress is reset here, but the cement object's height is left where it was.
    currentCementProgress = 0.0f;

    CarCameras cams = FindObjectOfType<CarCameras>();

    if( cams != null )
    {
      // The camera is retargeted only if a CarCameras object exists in the scene.
      cams.Target = cameraTarget;
    }

    SetMarkerColor( fillLevelIncomplete );
  }

  protected override void ObjectiveComplete()
  {
    base.ObjectiveComplete();
  }

  protected override void SetDescription()
  {
    _objectiveDescription = "Fill area with cement to the marked height";
  }


  
}
