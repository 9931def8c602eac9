using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CSharpFramework.Content;
using CSharpFramework.Math;
using CSharpFramework.Scene;
using Xunit;

namespace VisionManaged.Tests
{
  public unsafe class DecorationTests
  {
    /// <summary>
    /// Builds an instance on the x axis; the yaw goes into the X component of Orientation. The
    /// entry may be null when the model does not matter.
    /// </summary>
    static DecorationInstanceShape Instance(ModelGroup.GroupEntry entry, float x, float yaw = 0)
    {
      var inst = new DecorationInstanceShape("inst") { m_pGroupEntry = entry };
      inst.Position = new Vector3F(x, 0, 0);
      inst.Orientation = new Vector3F(yaw, 0, 0);
      return inst;
    }

    /// <summary>
    /// The stream is rewound before reading, so the copy is rebuilt from the bytes that were just
    /// written.
    /// </summary>
    static T RoundTrip<T>(T obj)
    {
      var stream = new MemoryStream();
      new BinaryFormatter().Serialize(stream, obj);
      stream.Position = 0;
      return (T)new BinaryFormatter().Deserialize(stream);
    }

    [Fact]
    public void DecorationGroupBuildsOneNativeGroupPerModelAndExportsIt()
    {
      IVTerrainDecorationModel* pModel = VisionEngine.New<IVTerrainDecorationModel>();
      pModel->m_ModelRenderBox.m_vMin = new hkvVec3(-2, -3, 0);
      pModel->m_ModelRenderBox.m_vMax = new hkvVec3(1, 2, 5);
      VisionEngine.RegisterResource("tree.model", pModel);
      // The grid spans x 0..20 in two cells, each 10 wide. The group at (8,5,5) with a relative
      // sample position of (4,0,0) samples at x = 12, which lies in the second cell, so 0xff222222
      // is the colour expected further down.
      VLightGrid_cl* pGrid = VisionEngine.New<VLightGrid_cl>();
      pGrid->m_Box.m_vMax = new hkvVec3(20, 10, 10);
      pGrid->m_iCellsX = 2; pGrid->m_iCellsY = pGrid->m_iCellsZ = 1;
      pGrid->m_pColors = VisionEngine.NewArray<uint>(2);
      pGrid->m_pColors[0] = 0xff111111; pGrid->m_pColors[1] = 0xff222222;
      VisionEngine.LightGrid = pGrid;
      try
      {
        var entry = new ModelGroup.GroupEntry("tree.model");
        var a = Instance(entry, 1, 30);
        var b = Instance(entry, 5);
        a.UniformScaling = 2;
        a._iTintColor = 0xff00ff00;
        var group = new EngineInstanceDecorationGroup();
        group.SetVisibleBitmask(6);
        group.SetVisible(true);
        group.SetUseLightgrid(true);
        group.SetPosition(8, 5, 5);
        group.SetRelativeLightGridSamplePos(4, 0, 0);
        group.SetInstances(new[] { a, b }, new[] { new ArrayList { a, b } });
        group.SetCastDynamicShadows(true);
        group.SetUniqueID(0x900000021);
        group.SetCastLightmapShadows(true);
        group.SetCollisionType(DecorationCollisionType_e.Capsule, 0.5f);
        // The expected 3 is the radius the group reports for the single model whose render box is
        // set above.
        Assert.Equal(3f, group.GetAverageModelRadius(new[] { entry }));

        VArchive* pArchive = VArchive.Create();
        group.OnExport(new SceneExportInfo { NativeShapeArchivePtr = (System.IntPtr)pArchive });
        Assert.Single(pArchive->Entries);
        var g = pArchive->Entries[0].Read<VTerrainDecorationGroup>();
        Assert.True(g.m_pModel == pModel);
        Assert.Equal(2, g.m_iNumInstances);
        Assert.Equal(new[] { 1f, 30f, 2f, 5f, 1f },
          new[] { g.m_pInstances[0].m_vPosition.x, g.m_pInstances[0].m_vOrientation.x, g.m_pInstances[0].m_fScale, g.m_pInstances[1].m_vPosition.x, g.m_pInstances[1].m_fScale });
        // Instance b's tint was never set, so it is expected to export as white, 0xffffffff.
        Assert.Equal(new[] { 0xff00ff00, 0xffffffff }, new[] { g.m_pInstances[0].m_iColor, g.m_pInstances[1].m_iColor });
        Assert.Equal(6u, g.m_Object3D.m_iVisibleBitmask);
        Assert.True(g.m_bCastDynamicShadows);
        Assert.Equal((int)DecorationCollisionType_e.Capsule, g.m_iCollisionType);
        Assert.Equal(0.5f, g.m_fCollisionCapsuleRadius);
        Assert.Equal(0x900000021L, g.m_Object3D.m_Base.m_iUniqueID);
        Assert.True(g.m_bUseStatics);
        Assert.Equal(0xff222222, g.m_iLightgridColor);

        // The native group stays reachable through the archive entry, so the test can check that
        // later calls on the managed group still change it.
        VTerrainDecorationGroup* pGroup = (VTerrainDecorationGroup*)pArchive->Entries[0].Object;
        group.SetVisible(false);
        Assert.Equal(0u, pGroup->m_Object3D.m_iVisibleBitmask);
        group.DisposeObject();
        Assert.False(VisionEngine.IsAlive(pGroup));
      }
      finally
      {
        VisionEngine.LightGrid = null;
      }
    }

    /// <summary>
    /// The two rows cover light grid use switched off while a grid is loaded, and light grid use
    /// switched on while none is loaded. In both cases the ambient colour is expected to become the
    /// group's light grid colour.
    /// </summary>
    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void DecorationGroupTakesTheAmbientColourWithoutALightGrid(bool bUseLightgrid, bool bGridLoaded)
    {
      VLightGrid_cl* pGrid = VisionEngine.New<VLightGrid_cl>();
      pGrid->m_iCellsX = pGrid->m_iCellsY = pGrid->m_iCellsZ = 1;
      pGrid->m_pColors = VisionEngine.NewArray<uint>(1);
      VisionEngine.LightGrid = bGridLoaded ? pGrid : null;
      try
      {
        var group = new EngineInstanceDecorationGroup();
        var a = Instance(null, 0);
        group.SetInstances(new[] { a }, new[] { new ArrayList { a } });
        group.SetUseLightgrid(bUseLightgrid);
        group.SetAmbientColor(0xff405060);
        Assert.Equal(0xff405060, ((VTerrainDecorationGroupCollection*)group.GetGroupsObject())->GetAt(0)->m_iLightgridColor);
        group.DisposeObject();
      }
      finally
      {
        VisionEngine.LightGrid = null;
      }
    }

    [Fact]
    public void DecorationGroupExportsOnlyGroupsWithInstances()
    {
      var a = Instance(null, 0);
      var group = new EngineInstanceDecorationGroup();
      // The first instance list is empty, so only one native group is expected in the archive,
      // holding one instance.
      group.SetInstances(new[] { a }, new[] { new ArrayList(), new ArrayList { a } });
      VArchive* pArchive = VArchive.Create();
      group.OnExport(new SceneExportInfo { NativeShapeArchivePtr = (System.IntPtr)pArchive });
      Assert.Single(pArchive->Entries);
      Assert.Equal(1, pArchive->Entries[0].Read<VTerrainDecorationGroup>().m_iNumInstances);
      group.DisposeObject();
    }

    [Theory]
    [InlineData(20, 7, -20, 7, 1)]    // through both trunks, 7 above the feet: b first, the nearest
    [InlineData(-20, 7, 20, 7, 0)]    // a first
    [InlineData(20, 12, -20, 12, 0)]  // over b's top: a is scaled to 14 high
    [InlineData(2.5f, 20, 2.5f, -20, 0)] // downwards through a's corner, there only because a is yawed 45 degrees
    [InlineData(20, 20, -20, 20, -1)] // over both
    public void GetBestTraceHitReturnsTheNearestInstanceHitOnItsModelBox(float x0, float z0, float x1, float z1, int iExpected)
    {
      IVTerrainDecorationModel* pModel = VisionEngine.New<IVTerrainDecorationModel>();
      pModel->m_ModelRenderBox.m_vMin = new hkvVec3(-1, -1, 0);
      pModel->m_ModelRenderBox.m_vMax = new hkvVec3(1, 1, 7);
      VisionEngine.RegisterResource("trace_tree.model", pModel);
      var entry = new ModelGroup.GroupEntry("trace_tree.model");
      var a = Instance(entry, 0, 45);
      var b = Instance(entry, 6);
      a.UniformScaling = 2;
      b.UniformScaling = 1.5f;
      var pData = new[] { a, b };
      var group = new EngineInstanceDecorationGroup();
      group.SetInstances(pData, new[] { new ArrayList { a, b } });
      // This radius is asserted before any trace, which shows it is already computed by
      // SetInstances.
      Assert.Equal(2f, a._fCachedRadius);

      // The ray runs in the y = 0 plane from (x0,0,z0) to (x1,0,z1). With the box scaled by 1.5, b
      // spans x 4.5..7.5 and 0..10.5 in height. With the box scaled by 2, a's half-width is 2, and
      // the 45 degree yaw puts its corner about 2.83 from its axis, which is why x = 2.5 can still
      // hit it.
      var hit = group.GetBestTraceHit(null, pData, new Vector3F(x0, 0, z0), new Vector3F(x1, 0, z1));
      Assert.Same(iExpected < 0 ? null : pData[iExpected], hit);
      group.DisposeObject();
    }

    [Fact]
    public void BillboardGroupBuildsItsMeshFromTheInstancesInWorldSpace()
    {
      var group = new EngineInstanceBillboardGroup();
      VArchive* pArchive = VArchive.Create();
      var info = new SceneExportInfo { NativeShapeArchivePtr = (System.IntPtr)pArchive };
      // An empty billboard list must export nothing at all.
      group.SetInstances(new BillboardInstance[0], null);
      group.OnExport(info);
      Assert.Empty(pArchive->Entries);

      group.SetVisibleBitmask(3);
      group.SetVisible(true);
      VTextureObject* pTex = VisionEngine.New<VTextureObject>();
      VisionEngine.RegisterResource("leaves.dds", pTex);
      var atlas = new TextureAtlas { TextureFile = "leaves.dds" };
      atlas.Rectangles.Add(new[] { 0f, 0f, 0.5f, 1f });
      atlas.Rectangles.Add(new[] { 0.5f, 0f, 1f, 1f });
      var b = new BillboardInstance { X = 2, ScaleX = 3, ScaleY = 4, _fAtlasValue = 0.75f };
      // The position is set again after SetInstances, and the expected pivot z of 2 shows that
      // export uses the latest position.
      group.SetPosition(10, 0, 1);
      group.SetOrientation(90, 0, 0);
      group.SetBaseSize(2, 0.5f);
      group.SetRelCenter(0.5f, 0);
      group.SetColor(0xff808080, true);
      // The first instance has an atlas value of 0 and b has 0.75. With two rectangles, 0.75
      // selects the second one, whose u starts at 0.5.
      group.SetInstances(new[] { new BillboardInstance(), b }, atlas);
      group.SetPosition(10, 0, 2);
      group.OnExport(info);

      var mesh = pArchive->Entries[0].Read<VBillboardGroupInstance>();
      Assert.Equal(2, mesh.m_iBillboardCount);
      Assert.Equal(0xff808080, mesh.m_iColor);
      Assert.Equal(0.5f, mesh.m_fRelCenterX);
      Assert.Equal(3u, mesh.m_MeshInstance.m_Object3D.m_iVisibleBitmask);
      Assert.True(mesh.m_pTexture == pTex);
      VBillboard bb = mesh.m_pBillboards[1];
      // b's local offset (2,0,0), turned by the 90 degree yaw and added to (10,0,2), gives the
      // pivot (10,2,2). The sizes are the base size times the instance scale: 2 × 3 = 6 and 0.5 ×
      // 4 = 2.
      Assert.Equal(new[] { 10f, 2f, 2f, 6f, 2f, 0.5f }, new[] { bb.m_vPivot.x, bb.m_vPivot.y, bb.m_vPivot.z, bb.m_fSizeX, bb.m_fSizeY, bb.m_fUV[0] }, new FloatComparer());
      Assert.Equal(0f, mesh.m_pBillboards[0].m_fUV[0]);
      Assert.Equal(2f, b._wsY, 4);
      group.DisposeObject();
    }

    class FloatComparer : System.Collections.Generic.IEqualityComparer<float>
    {
      /// <summary>
      /// Values within 1e-4 count as equal, which absorbs rounding from the 90 degree rotation.
      /// </summary>
      public bool Equals(float x, float y) { return System.Math.Abs(x - y) < 1e-4f; }
      /// <summary>
      /// Every value hashes alike, so equality is always decided by Equals.
      /// </summary>
      public int GetHashCode(float f) { return 0; }
    }

    [Theory]
    [InlineData(-0.5f, 0f, 0xffffffff, false)]
    [InlineData(2f, 1f, 0x80ff0000, true)]
    public void DecorationInstanceSerializesItsSeedAndATintOtherThanTheDefault(float fSeed, float fExpected, uint iTint, bool bTintWritten)
    {
      // A seed of -0.5 is expected back as 0 and a seed of 2 as 1. The default white tint must not
      // be written, while any other tint must be written.
      var inst = new DecorationInstanceShape("inst") { RandomSeed = fSeed, _iTintColor = iTint };
      var info = new SerializationInfo(typeof(DecorationInstanceShape), new FormatterConverter());
      inst.GetObjectData(info, new StreamingContext());
      Assert.Equal(bTintWritten, CSharpFramework.Serialization.SerializationHelper.HasElement(info, "_iTintColor"));

      var copy = RoundTrip(inst);
      Assert.Equal(fExpected, copy.RandomSeed);
      Assert.Equal(iTint, copy._iTintColor);
    }

    [Fact]
    public void BillboardInstanceRoundTripsAndOldDataHasAtlasValueZero()
    {
      var copy = RoundTrip(new BillboardInstance { X = 1, Y = 2, Z = 3, ScaleX = 4, ScaleY = 5, _fAtlasValue = 0.25f });
      Assert.Equal(new[] { 1f, 2f, 3f, 4f, 5f, 0.25f }, new[] { copy.X, copy.Y, copy.Z, copy.ScaleX, copy.ScaleY, copy._fAtlasValue });

      // Only the five position and scale values are supplied, and the constructor is expected to
      // leave the atlas value at 0 when it finds none.
      var info = new SerializationInfo(typeof(BillboardInstance), new FormatterConverter());
      foreach (string name in new[] { "_x", "_y", "_z", "_sx", "_sy" })
        info.AddValue(name, 7f);
      var old = new BillboardInstance(info, new StreamingContext());
      Assert.Equal(7f, old.ScaleY);
      Assert.Equal(0f, old._fAtlasValue);
    }
  }
}
