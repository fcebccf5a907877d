/*
 * Lets outside code veto a mesh deformation: RaiseBeforeDeform wraps the object and mesh in an
 * IntegrationArgs, runs the BeforeDeform subscribers, and reports whether Cancel is still unset
 * once they have all run.
 */
using UnityEngine;


namespace Battlehub.Integration
{
    public class IntegrationArgs
    { 
        public GameObject GameObject;
        public Mesh Mesh;

        public bool Cancel;

        public IntegrationArgs()
        {
        }

        public IntegrationArgs(GameObject gameObject)
        {
            GameObject = gameObject;
        }

        public IntegrationArgs (GameObject gameObject, Mesh mesh)
        {
            GameObject = gameObject;
            Mesh = mesh;
        }
    }
    
    public delegate void IntegrationHandler(IntegrationArgs e);

    public static class MeshDeformerIntegration
    {

        public static event IntegrationHandler BeforeDeform;   

        /// <summary>
        /// Returns true when nothing is subscribed; every handler gets the same args object in
        /// turn, so a later handler can see or clear an earlier one's Cancel.
        /// </summary>
        public static bool RaiseBeforeDeform(GameObject gameObject, Mesh mesh)
        {
            if (BeforeDeform != null)
            {
                IntegrationArgs e = new IntegrationArgs(gameObject, mesh);
                BeforeDeform(e);
                if (e.Cancel)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
