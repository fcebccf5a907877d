// Stand-in for TerrainComposer2's TC entry point: counts and logs each generate request, and
// keeps the node window's repaint flag.
using UnityEngine;

namespace TerrainComposer2
{
    public static class TC
    {
        public static bool repaintNodeWindow;

        /// <summary>
        /// How many generate requests were made; tests read it.
        /// </summary>
        public static int autoGenerateCount;

        public static void AutoGenerate(bool instant)
        {
            autoGenerateCount++;
            Debug.Log("TC: generate request " + autoGenerateCount + (instant ? " (instant)" : ""));
        }
    }
}
