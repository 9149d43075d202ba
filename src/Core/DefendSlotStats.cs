/*
 * Serializable record holding one defend slot's identifier, win and fail counts, and name.
 */
using UnityEngine;

namespace Core
{
    [System.Serializable]
    public class DefendSlotStats
    {
        public string guid;
        public int Wins = 0;
        public int Fails = 0;
        public string Name = null;
    }
}
