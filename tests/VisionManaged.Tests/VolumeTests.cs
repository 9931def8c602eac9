/*
 * Tests the editor's trigger box, custom volume, cloth, mobile water and prefab instances. Each
 * one is set up through its setters, exported into a fresh VArchive, and the native object its
 * entry holds is read back. Custom volumes are built the way the editor does it: a parent shape's
 * child vertex shapes give an outline, which is extruded into a native static mesh. That mesh is
 * rebuilt when a vertex moves or is removed. Each test disposes the instances it makes.
 */
using System.Collections.Generic;
using CSharpFramework.Math;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using VisionManaged;
using Xunit;
using PrimType = VisMeshBuffer_cl.MB_PrimitiveType_e;

namespace VisionManaged.Tests
{
  public unsafe class VolumeTests
  {
    /// <summary>
    /// Fails the test if OnExport reports failure, and hands back the archive's entries so the
    /// tests can check their count, type names and contents.
    /// </summary>
    static List<VArchiveEntry> Export(IEngineShapeInstance instance)
    {
      VArchive* ar = VArchive.Create();
      Assert.True(instance.OnExport(new SceneExportInfo { NativeShapeArchivePtr = (System.IntPtr)ar }));
      return ar->Entries;
    }

    [Fact]
    public void TriggerBoxExportsItsTurnedBoxObserverFlagsAndDestroyFlag()
    {
      var trigger = new EngineInstanceTriggerBox();
      trigger.SetPosition(10, 20, 30);
      trigger.SetBoxDimensions(TriggerShape_e.BOX, 1, 2, 3);
      trigger.SetOrientation(90, 0, 0);
      trigger.SetObserverFlags(TriggerBoxObserverFlags_e.Entities | TriggerBoxObserverFlags_e.Camera);
      trigger.SetEnabled(true);
      trigger.SetDestroyOnTrigger(true);

      VArchiveEntry entry = Assert.Single(Export(trigger));
      Assert.Equal("TriggerBoxEntity_cl", entry.TypeName);
      TriggerBoxEntity_cl e = entry.Read<TriggerBoxEntity_cl>();
      // The box dimensions act as half-extents around the position: z spans 30 - 3 to 30 + 3, and
      // after the turn x spans 10 ± 2 and y spans 20 ± 1.
      Assert.False(e.m_bIsSphere);
      // a yaw of 90 degrees swaps the x and y extents
      Assert.Equal(8, e.m_AbsBox.m_vMin.x, 4); Assert.Equal(19, e.m_AbsBox.m_vMin.y, 4); Assert.Equal(27, e.m_AbsBox.m_vMin.z, 4);
      Assert.Equal(12, e.m_AbsBox.m_vMax.x, 4); Assert.Equal(21, e.m_AbsBox.m_vMax.y, 4); Assert.Equal(33, e.m_AbsBox.m_vMax.z, 4);
      // Entities | Camera comes out as 3.
      Assert.Equal(3, e.m_iObserverFlags);
      Assert.True(e.m_bEnabled);
      // The destroy-on-trigger setting is checked as a raw byte of the serialized entry, which has
      // to be 1.
      Assert.Equal(1, entry.Data[717]);

      trigger.DisposeObject();
      // Disposing releases the native trigger entity, so the accessor returns null afterwards.
      Assert.True(trigger.GetTriggerEntity() == null);
    }

    [Fact]
    public void SphereTriggerFollowsItsPosition()
    {
      var trigger = new EngineInstanceTriggerBox();
      // The position is set after the shape, and the sphere centre still follows it; the radius
      // comes out as 5.
      trigger.SetBoxDimensions(TriggerShape_e.SPHERE, 5, 5, 5);
      trigger.SetPosition(1, 2, 3);

      TriggerBoxEntity_cl* e = trigger.GetTriggerEntity();
      Assert.True(e->m_bIsSphere);
      Assert.Equal(new hkvVec3(1, 2, 3), e->m_vSphereCenter);
      Assert.Equal(5, e->m_fSphereRadius);
      trigger.DisposeObject();
    }

    // A volume shape at x=100 with vertex shapes as children, as the editor builds it.
    static EngineInstanceCustomVolumeObject MakeVolume(Shape3D shape, params float[] xy)
    {
      // The volume and each vertex instance point back at their shapes. Vertex positions are given
      // in world space, offset by the volume's x of 100, so the mesh sees the local points (xy[i],
      // xy[i+1]).
      var volume = new EngineInstanceCustomVolumeObject(shape, null);
      shape._engineInstance = volume;
      shape.Position = new Vector3F(100, 0, 0);
      for (int i = 0; i < xy.Length; i += 2)
      {
        var v = new Shape3D("vertex");
        shape.AddChild(v);
        v._engineInstance = new EngineInstanceCustomVolumeVertex(v, shape);
        v.Position = new Vector3F(100 + xy[i], xy[i + 1], 0);
      }
      // Called once all vertex children exist, so the first mesh includes the whole outline.
      volume.OnCreationFinished();
      return volume;
    }

    static VisMeshBuffer_cl* Buffer(EngineInstanceCustomVolumeObject volume)
    {
      // Reaches the native mesh buffer through the volume's 3D object and its static mesh; tests
      // call it again after each edit to see the rebuilt buffer.
      return ((VBaseMesh*)((VCustomVolumeObject*)volume.GetObject3D())->GetStaticMesh())->GetMeshBuffer();
    }

    [Fact]
    public void ConcaveClockwiseOutlineIsExtrudedIntoOneIndexedTriangleSubmesh()
    {
      // an L shape (area 12), given clockwise
      var volume = MakeVolume(new Shape3D("volume"), 0, 4, 2, 4, 2, 2, 4, 2, 4, 0, 0, 0);
      // A height of 5 puts the top ring at z = 5.
      volume.SetHeight(5);
      Assert.Null(volume.CheckIsStaticMeshValid());

      VArchiveEntry entry = Assert.Single(Export(volume));
      VisStaticMesh_cl* mesh = entry.Read<VCustomVolumeObject>().GetStaticMesh();
      VisMeshBuffer_cl* b = ((VBaseMesh*)mesh)->GetMeshBuffer();
      // Six outline points give 6 bottom and 6 top vertices, and vertex 6 lies on the top ring.
      // Each cap takes 6 - 2 = 4 triangles and each of the 6 walls takes 2, so there are 3 * (8 +
      // 12) = 60 indices.
      Assert.Equal(12, b->m_iVertexCount);
      Assert.Equal(3 * (2 * 4 + 12), b->m_iIndexCount);
      Assert.Equal(5, b->m_pVertices[6].z);
      float topArea = 0, bottomArea = 0;
      for (int t = 0; t < b->m_iIndexCount; t += 3)
      {
        hkvVec3 p = b->m_pVertices[b->m_pIndices[t]], q = b->m_pVertices[b->m_pIndices[t + 1]], r = b->m_pVertices[b->m_pIndices[t + 2]];
        // Signed area from the 2D cross product, positive when counterclockwise seen from above.
        // Top triangles must be counterclockwise and bottom ones clockwise even though the outline
        // came in clockwise. Each cap must add up to the L's area, 4*4 - 2*2 = 12, so the concave
        // corner is neither filled nor covered twice.
        float a = ((q.x - p.x) * (r.y - p.y) - (q.y - p.y) * (r.x - p.x)) / 2;
        if (p.z == 5 && q.z == 5 && r.z == 5) { Assert.True(a > 0); topArea += a; }
        if (p.z == 0 && q.z == 0 && r.z == 0) { Assert.True(a < 0); bottomArea -= a; }
      }
      Assert.Equal(12, topArea, 4);
      Assert.Equal(12, bottomArea, 4);
      volume.DisposeObject();
    }

    [Fact]
    public void MovingAVertexUpdatesTheMeshAndRemovingItRetriangulates()
    {
      var shape = new Shape3D("volume");
      var volume = MakeVolume(shape, 0, 0, 4, 0, 4, 4, 0, 4);
      var corner = (Shape3D)shape.ChildCollection.GetAt(2);

      // World (106, 7) less the volume's x of 100 gives local (6, 7, 0) in vertex 2. The square
      // still has 2 triangles per cap and 2 for each of its 4 walls, so 3 * (4 + 8) = 36 indices.
      corner.Position = new Vector3F(106, 7, 0);
      Assert.Equal(new hkvVec3(6, 7, 0), Buffer(volume)->m_pVertices[2]);
      Assert.Equal(3 * (2 * 2 + 8), Buffer(volume)->m_iIndexCount);

      // The vertex has to leave both the child list and the scene; the remaining triangle has 6
      // vertices and 3 * (2 * 1 + 6) = 24 indices.
      shape.ChildCollection.Remove(corner);
      ((EngineInstanceCustomVolumeVertex)corner._engineInstance).OnRemoveFromScene();
      Assert.Equal(6, Buffer(volume)->m_iVertexCount);
      Assert.Equal(3 * (2 * 1 + 6), Buffer(volume)->m_iIndexCount);
      volume.DisposeObject();
    }

    [Theory]
    [InlineData(false, 1, PrimType.MESHBUFFER_PRIMTYPE_INDEXED_TRILIST, "Static mesh could not be loaded")]
    [InlineData(true, 2, PrimType.MESHBUFFER_PRIMTYPE_INDEXED_TRILIST, "The given static mesh contains 2 submeshes")]
    [InlineData(true, 1, PrimType.MESHBUFFER_PRIMTYPE_TRILIST, "Static meshes used for volumes have to consist of indexed triangles")]
    [InlineData(true, 1, PrimType.MESHBUFFER_PRIMTYPE_INDEXED_TRILIST, null)]
    public void CustomStaticMeshIsKeptAndChecked(bool registered, int submeshes, PrimType type, string expected)
    {
      // Builds a native mesh by hand with the submesh count and primitive type under test; only a
      // registered mesh can be found by its name.
      VisStaticMesh_cl* mesh = VisionEngine.New<VisStaticMesh_cl>();
      mesh->m_Base.m_iSubmeshCount = submeshes;
      mesh->m_Base.m_pMeshBuffer = VisionEngine.New<VisMeshBuffer_cl>();
      mesh->m_Base.m_pMeshBuffer->m_ePrimitiveType = type;
      if (registered)
        VisionEngine.RegisterResource("custom.vmesh", mesh);
      var shape = new Shape3D("volume");
      var volume = new EngineInstanceCustomVolumeObject(shape, registered ? "custom.vmesh" : "missing.vmesh");
      shape._engineInstance = volume;
      volume.OnCreationFinished();

      // Null means the mesh is accepted. The volume keeps a mesh that loaded even when the check
      // rejects it, and holds none when the file is missing.
      string message = volume.CheckIsStaticMeshValid();
      if (expected == null)
        Assert.Null(message);
      else
        Assert.Contains(expected, message);
      Assert.True(((VCustomVolumeObject*)volume.GetObject3D())->GetStaticMesh() == (registered ? mesh : null));
      volume.DisposeObject();
    }

    [Fact]
    public void ClothIsMadeFromItsModelAndExportedWithItsPhysicsSettings()
    {
      VDynamicMesh* model = VisionEngine.New<VDynamicMesh>();
      model->m_Base.m_pMeshBuffer = VisionEngine.New<VisMeshBuffer_cl>();
      model->m_Base.m_pMeshBuffer->m_iVertexCount = 64;
      VisionEngine.RegisterResource("flag.model", model);
      var cloth = new EngineInstanceClothObject("flag.model");
      // The exported values show the argument order: 30 physics ticks, simulate when visible,
      // gravity -9.8 and 50 ticks already run.
      cloth.SetPhysicsProperties(30, true, -9.8f, 50);
      cloth.RunInitialPhysicsTicks();
      cloth.SetVisibleBitmask(6);
      // Hiding zeroes the native bitmask but keeps the mask of 6, which comes back with
      // SetVisible(true).
      cloth.SetVisible(false);
      Assert.Equal(0u, ((VisObject3D_cl*)cloth.GetClothEntity())->m_iVisibleBitmask);
      cloth.SetVisible(true);

      ClothEntity_cl e = Assert.Single(Export(cloth)).Read<ClothEntity_cl>();
      Assert.True(e.m_Entity.m_pMesh == model);
      Assert.True(e.m_pClothMesh == cloth.GetClothMesh());
      // The cloth mesh is built from the model and takes over its 64 vertices.
      Assert.Equal(64, cloth.GetClothMesh()->m_iVertexCount);
      Assert.Equal(30, e.m_fPhysicsTicks);
      Assert.Equal(-9.8f, e.m_fGravity);
      Assert.Equal(1, e.m_bSimulateWhenVisible);
      Assert.Equal(50, e.m_iTicksRun);
      Assert.Equal(6u, e.m_Entity.m_Object3D.m_iVisibleBitmask);
      cloth.DisposeObject();
    }

    [Fact]
    public void MobileWaterExportsItsGridAndVisibility()
    {
      var water = new EngineInstanceMobileWater();
      // Cell sizes, the radial grid and visibility must all reappear in the exported VMobileWater.
      water.SetGridCellSize(2, 3);
      water.SetUseRadialGrid(true);
      water.SetVisibleBitmask(5);
      water.SetVisible(true);

      VArchiveEntry entry = Assert.Single(Export(water));
      Assert.Equal("VMobileWater", entry.TypeName);
      VMobileWater w = entry.Read<VMobileWater>();
      Assert.Equal(2, w.m_fGridCellSizeX);
      Assert.Equal(3, w.m_fGridCellSizeY);
      Assert.True(w.m_bUseRadialGrid);
      Assert.Equal(5u, w.m_Entity.m_Object3D.m_iVisibleBitmask);
      water.DisposeObject();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PrefabInstanceIsWrittenOnlyWhenExportIsOn(bool export)
    {
      var prefab = new EngineInstancePrefab("house.vprefab");
      // With export off, OnExport still succeeds but writes no entry. With it on, the entry holds
      // the prefab file name as a character array, which is turned into a string for the
      // comparison.
      prefab.SetExportInstance(export);
      List<VArchiveEntry> entries = Export(prefab);
      if (export)
        Assert.Equal("house.vprefab", new string(Assert.Single(entries).Read<VPrefabInstance>().m_szPrefabFile));
      else
        Assert.Empty(entries);
      prefab.DisposeObject();
    }
  }
}
