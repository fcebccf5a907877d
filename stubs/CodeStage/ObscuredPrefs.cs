// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs: each int is kept in PlayerPrefs
// under its own key prefix, apart from the plain PlayerPrefs keys.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private const string Prefix = "ObscuredPrefs.";

        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(Prefix + key);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(Prefix + key, value);
        }
    }
}
