/*
 * Runs in the editor as well as in play mode: ticking refresh rebuilds the list of MeshTerrain
 * entries from this object's descendants, then clears the flag so the rebuild runs once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TerrainComposer2
{

    [ExecuteInEditMode]
    public class TC_TerrainMeshArea : MonoBehaviour
    {
        public bool refresh = false;
        public List<MeshTerrain> terrains = new List<MeshTerrain>();

        void OnEnable()
        {           
        }

        void Update()
        {
            if (refresh)
            {
                refresh = false;
                GetTerrains();
            }
        }

        void GetTerrains()
        {
            terrains.Clear();

            Transform[] terrainTransforms = GetComponentsInChildren<Transform>();

            // Starts at 1 because GetComponentsInChildren returns this object's own transform
            // first; every nested descendant is added, not just direct children.
            for (int a = 1; a < terrainTransforms.Length; a++)
            {
                Debug.Log(terrainTransforms[a].name);
                terrains.Add(new MeshTerrain(terrainTransforms[a]));
            }
        }
    }
}
