/// <summary>Indicates if and how a GraphUpdateObject will be issued to be handled on a work item thread</summary>
public enum GraphUpdateThreading
{
    /// <summary>The GUO will be applied on the Unity thread with no support for navmesh/recast updates</summary>
    UnityThread = 0,
    /// <summary>The GUO will be applied on a work item thread with no support for navmesh/recast updates</summary>
    SeparateThread = 1,
    /// <summary>
    /// The GUO will call both GraphUpdateObject.InitWorkItem on the Unity thread, followed by
    /// GraphUpdateObject.ApplyWorkItem on a work item thread.
    /// </summary>
    SeparateAndUnityInit = 2
}
