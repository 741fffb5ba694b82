/*
 * Keeps the current level, the highest open level, the lives and a first-run flag in PlayerPrefs
 * under fixed keys.
 */
using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// The game's saved progress. Levels are one-based.
    /// </summary>
    public class GameSharedPref
    {
        private const string CURRENT_LEVEL = "CURRENT_LEVEL";
        private const string MAX_LEVEL = "MAX_LEVEL";
        private const string LIFE = "LIFE";
        private const string FIRST = "FIRST";

        public static int GetCurrentLevel()
        {
            // An unset level reads as 1, and GetMaxLevel does the same.
            return PlayerPrefs.GetInt(CURRENT_LEVEL, 1);
        }

        public static void SetCurrentLevel(int level)
        {
            // The level is stored as given, with no range check.
            PlayerPrefs.SetInt(CURRENT_LEVEL, level);
        }

        public static int GetMaxLevel()
        {
            return PlayerPrefs.GetInt(MAX_LEVEL, 1);
        }

        /// <summary>
        /// With no argument, only the first level is open.
        /// </summary>
        public static void SetMaxLevel(int level = 1)
        {
            PlayerPrefs.SetInt(MAX_LEVEL, level);
        }

        public static void SetLife(int life)
        {
            PlayerPrefs.SetInt(LIFE, life);
        }

        public static bool IsFirst()
        {
            // An unset flag reads 0, so IsFirst stays true until SetFirst stores 1.
            return PlayerPrefs.GetInt(FIRST) == 0;
        }

        public static void SetFirst()
        {
            PlayerPrefs.SetInt(FIRST, 1);
        }
    }
}
