/*
 * Defines the core game enums for board modes, directions, game state, game mode and board items.
 */
namespace Core
{
    public enum BoardMode
    {
        Play = 0,
        View = 1,
        Edit = 2,
        Create = 3,
        Test = 4,
    }

    public enum Direction
    {
        North = 0,
        East = 1,
        South = 2,
        West = 3,
    }

    [System.Serializable]
    public enum GameMode
    {
        Puzzle = 0,
        Arcade = 1,
    }

    public enum GameState
    {
        Play = 0,
        Pause = 1,
        Concluded = 2,
    }

    [System.Serializable]
    public enum Item
    {
        /// <summary>
        /// The non-directional items take negative values, below the directional range that starts
        /// at 0.
        /// </summary>
        None = -3,
        Wall = -2,
        Empty = -1,
        /// <summary>
        /// Each directional group of four runs North, East, South, West, the same order as
        /// Direction. So for values 0 to 23 the value modulo 4 equals the matching Direction value:
        /// FoxSouth is 22, and 22 % 4 = 2, which is South.
        /// </summary>
        ArrowNorth = 0,
        ArrowEast = 1,
        ArrowSouth = 2,
        ArrowWest = 3,
        HoleNorth = 4,
        HoleEast = 5,
        HoleSouth = 6,
        HoleWest = 7,
        SpawnerNorth = 8,
        SpawnerEast = 9,
        SpawnerSouth = 10,
        SpawnerWest = 11,
        GoalNorth = 12,
        GoalEast = 13,
        GoalSouth = 14,
        GoalWest = 15,
        HopNorth = 16,
        HopEast = 17,
        HopSouth = 18,
        HopWest = 19,
        FoxNorth = 20,
        FoxEast = 21,
        FoxSouth = 22,
        FoxWest = 23,
    }
}
