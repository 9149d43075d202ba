namespace Core
{
    /// <summary>
    /// The cells of a board, Item values by [x, z], and what happened on it.
    /// </summary>
    public class Board
    {
        public int[,] Structure;

        /// <summary>
        /// Hops the board still wants home; the game is won when it reaches 0.
        /// </summary>
        public int Hops;
        public int GoalHits;
        public int HopHits;

        /// <summary>
        /// An empty board of size by size cells.
        /// </summary>
        public Board(int size)
        {
            Structure = new int[size, size];
            for (int x = 0; x < size; x++)
            {
                for (int z = 0; z < size; z++)
                {
                    Structure[x, z] = (int)Item.Empty;
                }
            }
        }

        /// <summary>
        /// A fox reached a goal.
        /// </summary>
        public void GoalHit()
        {
            GoalHits++;
        }

        /// <summary>
        /// A hop was lost.
        /// </summary>
        public void HopHit()
        {
            HopHits++;
        }

        /// <summary>
        /// A hop reached a goal: it scores while the board still wants hops, and the last one home
        /// concludes the game.
        /// </summary>
        public bool RemoveHop()
        {
            if (Hops <= 0)
            {
                return false;
            }
            Hops--;
            if (Hops == 0)
            {
                GameManager.GameState = GameState.Concluded;
            }
            return true;
        }
    }
}
