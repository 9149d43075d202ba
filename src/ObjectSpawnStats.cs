using UnityEngine;

/// <summary>
/// Spawn tuning record; holds data only, with no behaviour of its own.
/// </summary>
public class ObjectSpawnStats
{
    public int Type;
    public int StartLevel;
    public int MaxPerTile;
    public float Probability;
}
