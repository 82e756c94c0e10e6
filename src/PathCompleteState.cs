using UnityEngine;

/// <summary>
/// State of a path.
/// Each path has a variable called CompleteState to describe if a path has been completely calculated or if it failed.
/// If CompleteState is still PathCompleteState.NotCalculated it is still in it's calculation phase.
/// </summary>
public enum PathCompleteState
{
    /// <summary>
    /// NotCalculated is value 0, so a newly created state starts in it.
    /// </summary>
    NotCalculated,
    Error,
    Complete,
    Partial
}
