// Stand-in for TerrainComposer2's CachedTransform, MeshTerrain and TC_ItemBehaviour: a transform
// snapshot, a terrain holding its transform, and a node with an opacity.
using UnityEngine;

namespace TerrainComposer2
{
    public class CachedTransform
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale;

        public void Copy(Transform t)
        {
            position = t.position;
            rotation = t.rotation;
            localScale = t.localScale;
        }

        public bool hasChanged(Transform t)
        {
            return t.position != position || t.rotation != rotation || t.localScale != localScale;
        }
    }

    public class MeshTerrain
    {
        public Transform t;

        public MeshTerrain(Transform t)
        {
            this.t = t;
        }
    }

    public class TC_ItemBehaviour : MonoBehaviour
    {
        public float opacity = 1f;
    }
}
