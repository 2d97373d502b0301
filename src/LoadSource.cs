/// <summary>
/// Where a file is read from: Auto tries Data (hot-update folder) then Package (streaming assets);
/// Server is the download url; None is a path used as given.
/// </summary>
public enum LoadSource
{
    Auto,
    Package,
    Data,
    Server,
    None,
}

/// <summary>
/// Ordered: a higher priority starts first; Realtime starts at once, Low only when nothing else loads.
/// </summary>
public enum LoadPriority
{
    Low,
    Normal,
    Realtime,
}

/// <summary>
/// How long an unused asset stays cached, shortest first: None, 60s, 600s, until the next scene.
/// </summary>
public enum AssetCache
{
    None,
    ShortTime,
    LongTime,
    Scene,
}
