/*
 * Runs an IEnumerator inside the Unity editor by advancing it once per EditorApplication.update
 * while pause is false. It unsubscribes when the routine ends or Stop is called. Yielded values
 * are ignored, so each yield lasts exactly one editor update.
 */
using System.Collections;
namespace TerrainComposer2
{
    public class EditorCoroutine
    {
        private readonly IEnumerator routine;

        public bool pause;

        private EditorCoroutine(IEnumerator _routine)
        {
            routine = _routine;
        }

        public static EditorCoroutine Start(IEnumerator _routine)
        {
            EditorCoroutine editorCoroutine = new EditorCoroutine(_routine);
            editorCoroutine.Start();
            return editorCoroutine;
        }

        private void Start()
        {
            UnityEditor.EditorApplication.update += Update;
        }

        public void Stop()
        {
            UnityEditor.EditorApplication.update -= Update;
        }

        private void Update()
        {
            if (!pause)
            {
                if (!routine.MoveNext())
                {
                    Stop();
                }
            }
        }
    }
}
