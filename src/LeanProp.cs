/// <summary>
/// Names ten properties, from position at 0 to color at 9.
/// </summary>
public enum LeanProp
{
    position = 0,
    localPosition = 1,
    x = 2,
    y = 3,
    z = 4,
    localX = 5,
    localY = 6,
    localZ = 7,
    scale = 8,
    color = 9,
}
