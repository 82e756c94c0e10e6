/*
 * Carries a mission's description text, its three objective texts and its vehicle icon, with a
 * constructor that fills all five. Equality covers all five fields, so instances built separately
 * from the same inputs compare equal through Equals, == and != and produce the same hash.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionDescriptionData {

	public string MissionDescription;
	public string FirstObjectiveDescription;
	public string SecondObjectiveDescription;
	public string ThirdObjectiveDescription;
	public Sprite VehicleIcon;

	public MissionDescriptionData () {}

	public MissionDescriptionData(
		string missionDescription,
		string firstObjectiveDescription,
		string secondObjectiveDescription,
		string thirdObjectiveDescription,
		Sprite vehicleIcon)
    { 
		MissionDescription = missionDescription;
		FirstObjectiveDescription = firstObjectiveDescription;
		SecondObjectiveDescription = secondObjectiveDescription;
		ThirdObjectiveDescription = thirdObjectiveDescription;
		VehicleIcon = vehicleIcon;
	}

	public override bool Equals (object obj) {

		if(obj == null) {
			return false;
		}

		// If obj is of another type, as yields null, so Equals returns false instead of throwing.
		MissionDescriptionData mDataObj = obj as MissionDescriptionData;

		if((System.Object)mDataObj == null) {
			return false;
		}

		// VehicleIcon is compared with UnityEngine.Object's == overload, which matches the same
		// sprite object rather than its pixels.
		return (MissionDescription == mDataObj.MissionDescription) && (FirstObjectiveDescription == mDataObj.FirstObjectiveDescription) && (SecondObjectiveDescription == mDataObj.SecondObjectiveDescription) && (ThirdObjectiveDescription == mDataObj.ThirdObjectiveDescription) && (VehicleIcon == mDataObj.VehicleIcon);
	}

	public override int GetHashCode () {
		// Uses the same 17/23 combining as the fields are folded in one by one; the first step
		// gives 17*23=391 plus the description's hash. All four strings and VehicleIcon must be
		// non-null or hashing throws.
		int hash = 17;
		hash = hash * 23 + MissionDescription.GetHashCode();
		hash = hash * 23 + FirstObjectiveDescription.GetHashCode();
		hash = hash * 23 + SecondObjectiveDescription.GetHashCode();
		hash = hash * 23 + ThirdObjectiveDescription.GetHashCode();
		hash = hash * 23 + VehicleIcon.GetHashCode();
		return hash;
	}

	public static bool operator ==(MissionDescriptionData a, MissionDescriptionData b) {

        // The reference check comes first, so two nulls, or an instance compared with itself,
        // return before any field is read.
        if(object.ReferenceEquals(a,b)) {
            return true;
        }
        
        if(((object)a == null) || ((object)b == null)) {
			//If one is null, but not both, return false
            return false;
        }

        return (a.MissionDescription == b.MissionDescription) && (a.FirstObjectiveDescription == b.FirstObjectiveDescription) && (a.SecondObjectiveDescription == b.SecondObjectiveDescription) && (a.ThirdObjectiveDescription == b.ThirdObjectiveDescription) && (a.VehicleIcon == b.VehicleIcon);
	}

	public static bool operator !=(MissionDescriptionData a, MissionDescriptionData b) {
		return !(a == b);
	}

}
