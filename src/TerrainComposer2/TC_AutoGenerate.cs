/*
 * Calls TC.AutoGenerate every frame when repeat is set. Otherwise it calls it only in a frame
 * where the transform differs from the copy cached at Start.
 */
using UnityEngine;
namespace TerrainComposer2
{
    [ExecuteInEditMode]
    public class TC_AutoGenerate : MonoBehaviour
    {
        Transform t;

        public bool repeat;

        [HideInInspector]
        public CachedTransform cT = new CachedTransform();

        void Start()
        {
            t = transform;
            cT.Copy(t);
        }

        void Update()
        {
            MyUpdate();
        }

        void MyUpdate()
        {
            if (repeat)
                TC.AutoGenerate(true);

            if (cT.hasChanged(t))
            {
                // Recopying first means a single change triggers generation only once.
                cT.Copy(t);
                TC.AutoGenerate(true);
            }
        }
    }
}
