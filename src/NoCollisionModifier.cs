using System;
using UnityEngine;

/// <summary>
/// The NoCollisionModifier verifies that the player doesn't hit or scrape static objects in the scene.
/// </summary>
public class NoCollisionModifier : MissionModifier
{
  /// <summary>
  /// Never cleared after Start, so one counted hit makes Validate return false for the rest of the
  /// mission.
  /// </summary>
  private bool collision;


  public NoCollisionModifier() : base()
  {
  }

  public override bool Validate()
  {
    return ! collision;
  }

  // Use this for initialization
  private void Start()
  {
    collision = false;
  }

  public void OnCollisionEnterEvent(Collision col)
  {
    if (_Active)
    {
      bool countsAsHit = true;
      string tag = col.gameObject.tag;

      // Hits on these tags never fail the modifier; returning here also skips the pallet check.
      if ( tag == "TerrainObjective" || tag == "StarIgnoresCollision" || tag == "Terrain" || tag == "SandDump" )
      {
        countsAsHit = false;
        return;
      }

      // ignore pallete objects that are instantiating as well .. 
      string[] palleteNames = Enum.GetNames( typeof(PalleteTypes) );
      // Any tag equal to a PalleteTypes name is ignored, so pallets spawned during play do not
      // count.
      for (int i = 0; i < palleteNames.Length; ++i)
      {
        if (tag == palleteNames[i])
        {
          countsAsHit = false;
          return;
        }
      }

      if (countsAsHit)
      {
        Debug.Log("COLLISION WITH " + tag);
        OnModifierFailed();
        collision = true;
        SetModifierInactive();
      }
    }
  }
}
