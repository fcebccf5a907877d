/*
 * Exercises the terrain, editor-coroutine, mesh-deformer and LOD types the game uses, either
 * inside level 0 or after an empty start. The terrain checks compare the shared
 * TC.autoGenerateCount before and after stepping frames with wait commands, and here each 0.02 s
 * wait adds one request. The coroutine test reads the steps field, which Count increments once per
 * enumerator step, to see exactly how many steps EditorCoroutine ran.
 */
using System.Collections;
using System.Linq;
using Battlehub.Integration;
using MantisLODEditor;
using TerrainComposer2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LibraryTests : GameTest
    {

        [Fact]
        public void LevelTerrainPartsListNeighbourAndAnimate()
        {
            Start(Level(0));
            TC_TerrainMeshArea area = Find<TC_TerrainMeshArea>();
            // The mesh area lists its three child terrains in order, and refresh is off once the
            // level has started.
            Assert.Equal(new[] { "MeshTerrain0", "MeshTerrain1", "MeshTerrain2" }, area.terrains.Select(t => t.t.name));
            Assert.False(area.refresh);
            TC_TerrainNeighbors sides = Find<TC_TerrainNeighbors>();
            Terrain terrain = sides.GetComponent<Terrain>();
            // The neighbour fields are copied onto the Terrain, and every side is set.
            Assert.Equal(new[] { sides.left, sides.top, sides.right, sides.bottom }, new[] { terrain.left, terrain.top, terrain.right, terrain.bottom });
            Assert.DoesNotContain(null, new[] { terrain.left, terrain.top, terrain.right, terrain.bottom });

            TC_AnimateNode node = Find<TC_AnimateNode>();
            Transform t = node.transform;
            // With scaleSpeed 0.5, one 0.02 s frame turns the node 1 degree, moves it 0.9 along
            // its own x axis, grows each scale axis by 0.5, requests one generate and flags the
            // node window for repaint.
            node.scaleSpeed = 0.5f;
            TC.repaintNodeWindow = false;
            int requests = TC.autoGenerateCount;
            float yaw = t.eulerAngles.y;
            Vector3 at = t.position, scale = t.localScale;
            Run("wait 0.02");
            Assert.Equal(requests + 1, TC.autoGenerateCount);
            Assert.True(TC.repaintNodeWindow);
            // The % 360 keeps the check valid when the yaw wraps past 360.
            Assert.Equal((yaw + 1) % 360, t.eulerAngles.y, 0.01f);
            Assert.True(at + t.rotation * new Vector3(0.9f, 0, 0) == t.position);
            Assert.True(scale + new Vector3(0.5f, 0.5f, 0.5f) == t.localScale);
            // Opacity follows the absolute sine of the real time since startup.
            Assert.Equal(Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup)), node.GetComponent<TC_ItemBehaviour>().opacity, 0.0001f);
        }

        [Fact]
        public void AutoGenerateAndMeshAreaRespondToChangeRepeatAndRefresh()
        {
            Start(Level(0));
            // With AnimatedNode off, no generates are requested on their own; moving the generator
            // requests one, and repeat adds one per frame, which makes five in 0.1 s.
            Run("AnimatedNode.SetActive false");
            TC_AutoGenerate generator = Find<TC_AutoGenerate>();
            int requests = TC.autoGenerateCount;
            Run("wait 0.1");
            Assert.Equal(requests, TC.autoGenerateCount);
            generator.transform.position += Vector3.up;
            Run("wait 0.1");
            Assert.Equal(requests + 1, TC.autoGenerateCount);
            generator.repeat = true;
            Run("wait 0.1");
            Assert.Equal(requests + 6, TC.autoGenerateCount);

            TC_TerrainMeshArea area = Find<TC_TerrainMeshArea>();
            // A new child terrain is not listed until refresh is set; the next frame appends it
            // last, making four.
            new GameObject("MeshTerrain3").transform.parent = area.transform;
            Run("wait 0.1");
            Assert.Equal(3, area.terrains.Count);
            area.refresh = true;
            Run("wait 0.02");
            Assert.Equal("MeshTerrain3", area.terrains.Last().t.name);
            Assert.Equal(4, area.terrains.Count);
        }

        int steps;

        /// <summary>
        /// Yields null n times and bumps steps before each yield.
        /// </summary>
        IEnumerator Count(int n)
        {
            for (int i = 0; i < n; i++)
            {
                steps++;
                yield return null;
            }
        }

        [Fact]
        public void EditorCoroutineStepsOncePerEditorUpdateUntilItEndsOrStops()
        {
            Start();
            // Two 0.02 s updates give two steps; pausing holds the count, and resuming lets the
            // third and last step run, after which no update callback remains.
            EditorCoroutine routine = EditorCoroutine.Start(Count(3));
            Run("wait 0.04");
            Assert.Equal(2, steps);
            routine.pause = true;
            Run("wait 0.1");
            Assert.Equal(2, steps);
            routine.pause = false;
            Run("wait 0.1");
            Assert.Equal(3, steps);
            Assert.Null(UnityEditor.EditorApplication.update);
            // The second routine steps once before Stop, bringing the total to 4, and Stop also
            // clears the callback.
            routine = EditorCoroutine.Start(Count(100));
            Run("wait 0.02");
            routine.Stop();
            Run("wait 0.1");
            Assert.Equal(4, steps);
            Assert.Null(UnityEditor.EditorApplication.update);
        }

        [Fact]
        public void BeforeDeformIsCancelledByAHandlerAndMantisMeshStartsEmpty()
        {
            Start();
            GameObject car = Obj("Car0");
            Mesh mesh = new Mesh();
            // With no handler the raise returns true; a handler that sets Cancel makes it return
            // false, and that handler receives the same object and mesh that were passed in.
            Assert.True(MeshDeformerIntegration.RaiseBeforeDeform(car, mesh));
            IntegrationArgs seen = null;
            IntegrationHandler cancel = e => { seen = e; e.Cancel = true; };
            MeshDeformerIntegration.BeforeDeform += cancel;
            try
            {
                Assert.False(MeshDeformerIntegration.RaiseBeforeDeform(car, mesh));
            }
            finally
            {
                // The event is static, so the handler is removed even when the assert fails, which
                // keeps it out of other tests.
                MeshDeformerIntegration.BeforeDeform -= cancel;
            }
            Assert.Same(car, seen.GameObject);
            Assert.Same(mesh, seen.Mesh);
            // A new Mantis_Mesh starts with index -1, a null uuid and an out_count of 0.
            Mantis_Mesh lod = new Mantis_Mesh();
            Assert.Equal((-1, (string)null, 0), (lod.index, lod.uuid, lod.out_count));
        }
    }
}
