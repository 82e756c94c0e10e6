/*
 * Holds the current mission as static state over the mission list from MissionItemRepository.
 * Setup loads the list lazily on the first read of any property or lookup, and the current mission
 * falls back to index 0 until one is set. A mission can be chosen by index, by name or by stepping
 * to the next one; each setter stores both the mission and its index. Lookups throw when the list,
 * the index or the entry is missing.
 */
using System;
using UnityEngine;

public static class MissionInfoHandler
{
    private static bool _instantiated;
    private static MissionData _currentMissionData;
    private static int _currentMissionDataIndex;
    private static MissionData[] _missions;

    public static MissionData CurrentMissionData
    {
        get
        {
            if (!_instantiated)
            {
                Setup();
            }
            // A null cached mission falls back to index 0, which matches the index field's default
            // of 0.
            if (_currentMissionData == null)
            {
                _currentMissionData = GetMissionDataByIndex(0);
            }            
            return _currentMissionData;
        }
    }

    public static int CurrentMissionDataIndex
    {
        get
        {
            if (!_instantiated)
            {
                Setup();
            }
            return _currentMissionDataIndex;
        }
    }

    public static bool IsAtLastMission
    {
        get
        {
            if (!_instantiated)
            {
                Setup();
            }
            // This is also true for an empty list, since 0 >= -1. With 5 missions, it holds from
            // index 4 on.
            return CurrentMissionDataIndex >= _missions.Length - 1;
        }
    }
    
    public static void SetCurrentMission(int index)
    {
        // An index out of range throws before either field changes, so the mission and index stay
        // in step.
        _currentMissionData = GetMissionDataByIndex(index);
        _currentMissionDataIndex = index;
    }

    public static void SetCurrentMission(string name)
    {
        _currentMissionData = GetMissionDataByName(name);
        // With duplicate names, the mission comes from the last match but the index comes from the
        // first.
        _currentMissionDataIndex = GetMissionDataIndexByName(name);
    }

    public static void SetCurrentMissionToNextMission()
    {
        // Stopping at the last mission means repeated calls never run past the end.
        if (IsAtLastMission)
        {
            return;
        }
        Debug.Log("SetCurrentMissionToNextMission INDEX : " + _currentMissionDataIndex);
        ++_currentMissionDataIndex;
        Debug.Log("SetCurrentMissionToNextMission INDEX : " + _currentMissionDataIndex);
        // Looks the mission up again by the incremented index and stores both fields.
        SetCurrentMission(_currentMissionDataIndex);
    }

    private static MissionData GetMissionDataByIndex(int index)
    {
        if (!_instantiated)
        {
            Setup();
        }
        if (_missions == null)
        {
            throw new NullReferenceException("_missions");
        }
        if (index < 0 || index >= _missions.Length)
        {
            throw new ArgumentOutOfRangeException("index");
        }
        MissionData missionData = _missions[index];	
        if (missionData == null)
        {
            throw new NullReferenceException("missionData");
        }
        
        return missionData;
    }

    private static int GetMissionDataIndexByName(string name)
    {
        if (!_instantiated)
        {
            Setup();
        }
        if (_missions == null)
        {
            throw new NullReferenceException("_missions");
        }

        // A name with no match returns 0, the first mission's index, rather than failing.
        int missionIndex = 0;
        
        for (int i = 0; i < _missions.Length; ++i)
        {
            var missionData = _missions[i];
            if (missionData != null && missionData.MissionName == name)
            {	
                missionIndex = i;
                break;
            }
        }
        return missionIndex;
    }
    
    private static MissionData GetMissionDataByName(string name)
    {
        if (!_instantiated)
        {
            Setup();
        }
        if (_missions == null)
        {
            throw new NullReferenceException("_missions");
        }
        MissionData missionData = null;

        // The scan continues after a match, so with duplicate names the last one is returned.
        foreach (var md in _missions)
        {
            if (md.MissionName == name)
            {
                missionData = md;
            }
        }
        
        if (missionData == null)
        {
            throw new NullReferenceException("missionData");
        }
        return missionData;
    }

    /// <summary>
    /// _instantiated is set only after GetAll returns, so if the repository throws, the load is
    /// tried again on the next access.
    /// </summary>
    private static void Setup()
    {
        var repository = new MissionItemRepository();
        if (repository == null)
        {
            throw new NullReferenceException("repository");
        }
        _missions = repository.GetAll();
        _instantiated = true;	   
    }
}
