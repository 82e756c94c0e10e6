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
      bool test = true;
      string tag = col.gameObject.tag;

      // Hits on these tags never fail the modifier; returning here also skips the pallet check.
      if ( tag == "TerrainObjective" || tag == "StarIgnoresCollision" || tag == "Terrain" || tag == "SandDump" )
      {
        test = false;
        return;
      }

      // ignore pallete objects that are instantiating as well .. 
      string[] pallete = Enum.GetNames( typeof(PalleteTypes) );
      // Any tag equal to a PalleteTypes name is ignored, so pallets spawned during play do not
      // count.
      for (int i = 0; i < pallete.Length; ++i)
      {
        if (tag == pallete[i])
        {
          test = false;
          return;
        }
      }

      if (test)
      {
        Debug.Log("COLLISION WITH " + tag);
        OnModifierFailed();
        collision = true;
        SetModifierInactive();
      }
    }
  }
}
