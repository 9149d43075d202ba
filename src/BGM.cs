/// <summary>
/// Enumerates six BGM values, numbered in order from Play at 0 to Miss at 5.
/// </summary>
public enum BGM
{
    Play = 0,
    Create = 1,
    Place = 2,
    Menu = 3,
    Win = 4,
    Miss = 5,
}
