/*
 * Animates a node in both edit and play mode by rotating, moving, scaling and fading it each
 * frame. After any change it asks TC to repaint the node window and regenerate.
 */
using UnityEngine;
namespace TerrainComposer2
{
    [ExecuteInEditMode]
    public class TC_AnimateNode : MonoBehaviour
    {
        public Vector3 moveSpeed;
        public float rotSpeed;
        public float scaleSpeed;
        public float opacitySpeed;
        TC_ItemBehaviour item;

        bool refresh;

        void Start()
        {
            item = GetComponent<TC_ItemBehaviour>();
        }

        void Update()
        {
            MyUpdate();
        }

        void MyUpdate()
        {
            transform.Rotate(0f, rotSpeed, 0f);
            // Amounts are per frame, not per second: a moveSpeed of (0.01, 0, 0) moves the node
            // 0.9 local units along x each frame.
            transform.Translate(moveSpeed * 90f);
            transform.localScale += new Vector3(scaleSpeed, scaleSpeed, scaleSpeed);
            if (rotSpeed != 0 || moveSpeed.x != 0 || moveSpeed.y != 0 || moveSpeed.z != 0 || scaleSpeed != 0)
                refresh = true;
            if (opacitySpeed != 0 && item != null)
            {
                // Opacity follows |sin(time × opacitySpeed)|, so it stays between 0 and 1.
                item.opacity = Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * opacitySpeed));
                refresh = true;
            }

            if (refresh)
            {
                TC.repaintNodeWindow = true;
                TC.AutoGenerate(true);
            }
        }
    }
}
