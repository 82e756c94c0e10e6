using System;

/// <summary>
/// Type of connection between nodes.
/// </summary>
public enum ConnectionType
{
    /// <summary>
    /// Connection is value 0, so an unset field reads as Connection.
    /// </summary>
    Connection,
    ModifyNode
}
