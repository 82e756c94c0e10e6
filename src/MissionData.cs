/*
 * Holds one mission's display text, icons and flags, serializable for the Unity inspector, and
 * gives it value equality. Two separate instances with the same name, descriptions and bonus flag
 * compare equal through Equals, == and !=. The icons and IsUnlocked take no part in equality or
 * hashing.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionData {
	public string MissionName;
	public string MissionDescription;
	public string FirstObjectiveDescription;
	public string SecondObjectiveDescription;
	public string ThirdObjectiveDescription;
	public Sprite VehicleIcon;
	public Sprite MissionIcon;
	public bool IsBonus;
	public bool IsUnlocked;

	public MissionData () { }

	public override bool Equals (object obj) {

		if(obj == null) {
			return false;
		}

		MissionData mDataObj = obj as MissionData;

		if((System.Object)mDataObj == null) {
			return false;
		}

		// Strings compare by value. Icons and IsUnlocked are skipped, so a mission whose only
		// change is its lock state still counts as equal.
		return (MissionName == mDataObj.MissionName) && (MissionDescription == mDataObj.MissionDescription) && (FirstObjectiveDescription == mDataObj.FirstObjectiveDescription) && (SecondObjectiveDescription == mDataObj.SecondObjectiveDescription) && (ThirdObjectiveDescription == mDataObj.ThirdObjectiveDescription) && (IsBonus == mDataObj.IsBonus);
	}

	public override int GetHashCode () {
		int hash = 17;
		// Each step folds in one field as hash*23 plus that field's hash; after this line the
		// value is 17*23=391 plus the name's hash. Every string field must be non-null here or the
		// call throws.
		hash = hash * 23 + MissionName.GetHashCode();
		hash = hash * 23 + MissionDescription.GetHashCode();
		hash = hash * 23 + FirstObjectiveDescription.GetHashCode();
		hash = hash * 23 + SecondObjectiveDescription.GetHashCode();
		hash = hash * 23 + ThirdObjectiveDescription.GetHashCode();
		hash = hash * 23 + IsBonus.GetHashCode();
		return hash;
	}

	public static bool operator ==(MissionData a, MissionData b) {

		//If both are null, or both are the same instance, return true
		if(System.Object.ReferenceEquals(a,b)) {
			return true;
		}

		//If one is null, but not both, return false
		if(((object)a == null || ((object)b == null))) {
			return false;
		}

		//Return true if field values are equal
		return (a.MissionName == b.MissionName) && (a.MissionDescription == b.MissionDescription) && (a.FirstObjectiveDescription == b.FirstObjectiveDescription) && (a.SecondObjectiveDescription == b.SecondObjectiveDescription) && (a.ThirdObjectiveDescription == b.ThirdObjectiveDescription) && (a.IsBonus == b.IsBonus);
	}

	public static bool operator !=(MissionData a, MissionData b) {
		return !(a == b);
	}

}
