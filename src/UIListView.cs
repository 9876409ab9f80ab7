using UnityEngine;
using System;
using Assistant;

internal enum DebugLevel
{
    Log = 1,
    Warning = 2,
    Error = 3,
    Exception = 4,
}

/// <summary>
/// The two special modes are negative so that zero and positive values stay free.
/// </summary>
internal enum PoolGrowMode
{
    Stop = -2,
    Add = -1,
    Multiple = 0,
}

/// <summary>
/// Called for each item that is bound to data; index is the item's position in the list.
/// </summary>
public delegate bool UIDataBindHandler(UIListView sender, GameObject go, int index);
