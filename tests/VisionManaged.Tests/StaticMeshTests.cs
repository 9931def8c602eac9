/*
 * Tests how the editor's static mesh instance loads a mesh file into a native LOD0 instance,
 * optionally adds a low-resolution LOD1, pushes its settings onto both and writes them as VArchive
 * entries on export. The native meshes are made beforehand with VisionEngine.CreateStaticMesh from
 * submeshes built by Sub. Mesh then binds an instance to that file through SetMeshFile, and Export
 * passes a fresh archive in through SceneExportInfo. Further tests cover the packed collision
 * filter, a failed load, a mesh group that stands in for its zone's meshes between BeginExport and
 * EndExport, and a visibility object shared by the submeshes of both LODs.
 */
using CSharpFramework;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using Xunit;

namespace VisionManaged.Tests
{
  public unsafe class StaticMeshTests
  {
    static VisStaticSubmesh_cl Sub(ushort mask, bool lightmaps)
    {
      return new VisStaticSubmesh_cl { m_ushLightMask = mask, m_bHasLightmaps = lightmaps };
    }

    /// <summary>
    /// Asserts that loading succeeds, so the test fails here if the file was not created first with
    /// CreateStaticMesh.
    /// </summary>
    static EngineInstanceStaticMesh Mesh(string file, string lowres = null, ulong idLowRes = 0)
    {
      var esm = new EngineInstanceStaticMesh();
      Assert.True(esm.SetMeshFile(file, lowres, idLowRes, true));
      return esm;
    }

    static VArchive* Export(IEngineShapeInstance inst)
    {
      VArchive* ar = VArchive.Create();
      inst.OnExport(new SceneExportInfo { NativeShapeArchivePtr = (System.IntPtr)ar });
      return ar;
    }

    [Fact]
    public void MeshFileIsInstancedSetUpAndExported()
    {
      // The provider is registered under the mesh file name with a Snow variant, so
      // SetCustomMaterialSet("Snow") resolves to set; finally removes it so other tests don't see
      // it.
      VisStaticMesh_cl* pMesh = VisionEngine.CreateStaticMesh("sm_job.vmesh", Sub(0x0F, true), Sub(0xF0, false));
      var set = VisionEngine.New<VisSurfaceTextureSet_cl>();
      var provider = new IMaterialProvider();
      provider.Variants["Snow"] = new CustomMaterialSetProvider("Snow", set);
      EditorManager.EngineManager.MaterialProviders["sm_job.vmesh"] = provider;
      try
      {
        var esm = Mesh("sm_job.vmesh");
        esm.SetPosition(1, 2, 3);
        esm.SetOrientation(10, 20, 30);
        esm.SetScaling(2, 3, 4);
        esm.SetUniqueID(77);
        esm.SetVisibleBitmask(5);
        esm.SetVisible(true);
        // Each submesh keeps only the bits of 0x3C that its own light mask allows: 0x3C & 0x0F =
        // 0x0C and 0x3C & 0xF0 = 0x30, as checked below.
        esm.SetLightInfluenceBitmask(0x3C);
        esm.SetCastDynamicShadows(true);
        esm.SetCustomMaterialSet("Snow");

        VArchive* ar = Export(esm);
        Assert.Single(ar->Entries);
        var lod = ar->Entries[0].Read<VisStaticMeshInstance_cl>();
        Assert.Equal((System.IntPtr)pMesh, (System.IntPtr)lod.m_pMesh);
        Assert.Equal(3f, lod.m_Object3D.m_vPosition.z);
        Assert.Equal(20f, lod.m_Object3D.m_vOrientation.y);
        Assert.Equal(4f, lod.m_vScale.z);
        Assert.Equal(77, lod.m_Object3D.m_Base.m_iUniqueID);
        Assert.Equal(5u, lod.m_Object3D.m_iVisibleBitmask);
        Assert.True(lod.m_bCreationFinished);
        Assert.Equal((System.IntPtr)set, (System.IntPtr)lod.m_pCustomVariant);
        Assert.Equal(2, esm.GetNumSubMeshes());
        Assert.Equal(0x0C, lod.m_pSubmeshes[0].m_iLightInfluenceMask);
        Assert.Equal(0x30, lod.m_pSubmeshes[1].m_iLightInfluenceMask);
        // Dynamic shadows are switched on for the whole instance, yet only submesh 0, the one
        // built with lightmaps, is expected to cast them.
        Assert.True(lod.m_pSubmeshes[0].m_bCastsShadows);
        Assert.False(lod.m_pSubmeshes[1].m_bCastsShadows);
        esm.DisposeObject();
      }
      finally
      {
        EditorManager.EngineManager.MaterialProviders.Remove("sm_job.vmesh");
      }
    }

    [Fact]
    public void MeshFileThatCannotBeLoadedAnswersFalseAndReleasesTheOldMesh()
    {
      VisionEngine.CreateStaticMesh("sm_old.vmesh", Sub(1, false));
      var esm = Mesh("sm_old.vmesh");
      VisStaticMeshInstance_cl* pOld = esm.GetLOD0();

      // A failed load must not keep the previous mesh: the old LOD0 is destroyed, no LOD0 is left,
      // and export writes no entry.
      Assert.False(esm.SetMeshFile("sm_missing.vmesh", null, 0, true));
      Assert.False(VisionEngine.IsAlive(pOld));
      Assert.True(esm.GetLOD0() == null);
      Assert.Empty(Export(esm)->Entries);
    }

    [Fact]
    public void LowResMeshAddsASecondLodThatIsUpdatedAndExported()
    {
      VisStaticMesh_cl* pHi = VisionEngine.CreateStaticMesh("sm_hi.vmesh", Sub(1, false), Sub(2, false));
      VisStaticMesh_cl* pLo = VisionEngine.CreateStaticMesh("sm_lo.vmesh", Sub(1, false));
      // The low-res LOD takes the unique ID passed here (99), while LOD0 takes the one from
      // SetUniqueID (42); position, visibility, welding and light grid settings reach both LODs.
      var esm = Mesh("sm_hi.vmesh", "sm_lo.vmesh", 99);
      esm.SetUniqueID(42);
      esm.SetPosition(5, 6, 7);
      esm.SetVisible(true);
      esm.SetVisibleBitmask(3);
      esm.SetWeldingType(WeldingType_e.TwoSided);
      esm.SetLightgridSamplePosition(8, 9, 10);

      VArchive* ar = Export(esm);
      Assert.Equal(2, ar->Entries.Count);
      var lod0 = ar->Entries[0].Read<VisStaticMeshInstance_cl>();
      var lod1 = ar->Entries[1].Read<VisStaticMeshInstance_cl>();
      Assert.Equal((System.IntPtr)pHi, (System.IntPtr)lod0.m_pMesh);
      Assert.Equal((System.IntPtr)pLo, (System.IntPtr)lod1.m_pMesh);
      Assert.Equal(42, lod0.m_Object3D.m_Base.m_iUniqueID);
      Assert.Equal(99, lod1.m_Object3D.m_Base.m_iUniqueID);
      foreach (var lod in new[] { lod0, lod1 })
      {
        Assert.Equal(6f, lod.m_Object3D.m_vPosition.y);
        Assert.Equal(3u, lod.m_Object3D.m_iVisibleBitmask);
        Assert.Equal(VisWeldingType_e.VIS_WELDING_TYPE_TWO_SIDED, lod.m_eWeldingType);
        Assert.Equal(9f, lod.m_vLightGridSamplePos.y);
      }
      // The count adds up both LODs: two submeshes in LOD0 plus one in LOD1.
      Assert.Equal(3, esm.GetNumSubMeshes());
      esm.DisposeObject();
    }

    /// <summary>
    /// SetCollisionGroup packs its four numbers into one filter: 3 | 2&lt;&lt;5 | 1&lt;&lt;10 |
    /// 4&lt;&lt;16 = 3 + 64 + 1024 + 262144 = 263235. Only Custom copies that value into LOD0's
    /// bitmask; FromFile and Enabled leave it at 0 with plain enabled collision.
    /// </summary>
    [Theory]
    [InlineData(CollisionBehavior_e.Custom, (2 << 5) | (1 << 10) | (4 << 16) | 3, VisStaticMeshInstance_cl.VisCollisionBehavior_e.VIS_COLLISION_CUSTOM)]
    [InlineData(CollisionBehavior_e.FromFile, 0, VisStaticMeshInstance_cl.VisCollisionBehavior_e.VIS_COLLISION_ENABLE)]
    [InlineData(CollisionBehavior_e.Enabled, 0, VisStaticMeshInstance_cl.VisCollisionBehavior_e.VIS_COLLISION_ENABLE)]
    public void CollisionGroupReachesLod0(CollisionBehavior_e mode, int bits, VisStaticMeshInstance_cl.VisCollisionBehavior_e behavior)
    {
      VisionEngine.CreateStaticMesh("sm_coll.vmesh", Sub(1, false));
      var esm = Mesh("sm_coll.vmesh");
      esm.SetCollisionGroup(mode, 3, 2, 1, 4);

      Assert.Equal((uint)((2 << 5) | (1 << 10) | (4 << 16) | 3), esm.GetCollisionFilter());
      Assert.Equal((uint)bits, esm.GetLOD0()->m_iCollisionBitmask);
      Assert.Equal(behavior, esm.GetLOD0()->m_eCollisionBehavior);
      esm.DisposeObject();
    }

    [Fact]
    public void GroupExportCombinesTheZoneMeshesAndEndExportUndoesIt()
    {
      VisionEngine.CreateStaticMesh("sm_g1.vmesh", Sub(1, false));
      VisionEngine.CreateStaticMesh("sm_g2.vmesh", Sub(1, false), Sub(2, false));
      var zone = new Zone("z");
      var meshes = new[] { Mesh("sm_g1.vmesh"), Mesh("sm_g2.vmesh") };
      foreach (var m in meshes)
        zone.Shapes.Add(new Shape3D("mesh") { _engineInstance = m });
      zone.Shapes.Add(new Shape3D("other"));
      var group = new EngineInstanceStaticMeshGroup
      {
        iCombinedVisibleBitmask = 6, iCombinedCollisionBitmask = 9, fCombinedFarClipDist = 500,
        bCombinedStaticShadows = true, bCombinedDynamicShadows = true
      };
      group.SetParentZone(zone);
      group.SetPosition(1, 2, 3);

      // Between BeginExport and EndExport the zone's meshes write nothing. The group writes one
      // combined instance holding all three submeshes (1 + 2), and the shape without an engine
      // instance adds none.
      group.BeginExport();
      VArchive* ar = VArchive.Create();
      var info = new SceneExportInfo { NativeShapeArchivePtr = (System.IntPtr)ar };
      foreach (var m in meshes)
        m.OnExport(info);
      group.OnExport(info);

      Assert.Single(ar->Entries);
      var inst = (VisStaticMeshInstance_cl*)group.GetNativeObject();
      var combined = ar->Entries[0].Read<VisStaticMeshInstance_cl>();
      Assert.Equal(3, combined.m_iSubmeshCount);
      Assert.Equal(2f, combined.m_Object3D.m_vPosition.y);
      Assert.Equal(6u, combined.m_Object3D.m_iVisibleBitmask);
      Assert.Equal(9u, combined.m_iCollisionBitmask);
      Assert.True(combined.m_bCastStaticShadows);
      // The group's far clip distance and shadow settings are expected on the submeshes of its
      // native instance, checked here on the last one.
      Assert.True(inst->m_pSubmeshes[2].m_bCastsShadows);
      Assert.Equal(500f, inst->m_pSubmeshes[2].m_fFarClipDistance);

      // EndExport leaves the native instance with a reference count of 1, clears the group's
      // native object and resets the meshes' no-export flags, so a mesh exported afterwards writes
      // its own entry again, making two.
      group.EndExport();
      Assert.Equal(1, inst->m_Object3D.m_Base.m_Base.m_iRefCount);
      Assert.Equal(System.IntPtr.Zero, group.GetNativeObject());
      Assert.False(meshes[0]._bNoExport || meshes[1]._bNoExport);
      meshes[0].OnExport(info);
      Assert.Equal(2, ar->Entries.Count);
    }

    [Fact]
    public void VisibilityObjectBoxFlagsAndAssignmentToEachLodSubmesh()
    {
      var vis = new EngineInstanceVisibilityObject();
      vis.SetPosition(10, 20, 30);
      // Dimensions are full sizes centred on the position: x starts at 10 - 2/2 = 9 and z ends at
      // 30 + 6/2 = 33.
      vis.SetBoxDimensions(2, 4, 6);
      vis.SetTestFlags(true, false, true, 1, 100, true);
      VisVisibilityObject_cl* pVis = vis.GetVisibilityObject();
      Assert.Equal(9f, pVis->m_BoundingBox.m_vMin.x);
      Assert.Equal(33f, pVis->m_BoundingBox.m_vMax.z);
      // The expected flags combine bits 1, 2, 8 and 256, which is 267 in all.
      Assert.Equal(1 | 2 | 8 | 256, pVis->m_visData.m_iVisTestFlags);

      VisionEngine.CreateStaticMesh("sm_vis.vmesh", Sub(1, false), Sub(2, false));
      VisionEngine.CreateStaticMesh("sm_vis_lo.vmesh", Sub(1, false));
      var esm = Mesh("sm_vis.vmesh", "sm_vis_lo.vmesh", 1);
      // Assigning puts the object on the submeshes of both LODs; assigning null clears it again.
      esm.AssignVisibilityObject(vis);
      var lod1 = (VisStaticMeshInstance_cl*)esm.GetLOD(1);
      Assert.True(esm.GetLOD0()->GetSubmesh(1)->m_pVisibilityObject == pVis);
      Assert.True(lod1->GetSubmesh(0)->m_pVisibilityObject == pVis);
      esm.AssignVisibilityObject(null);
      Assert.True(lod1->GetSubmesh(0)->m_pVisibilityObject == null);
      esm.DisposeObject();
      vis.DisposeObject();
    }
  }
}
