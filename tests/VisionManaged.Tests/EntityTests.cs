/*
 * Checks how EngineInstanceEntity, EngineInstanceCubemapEntity and EngineInstanceBoneProxy pass
 * editor settings into their native engine objects and into the archive that OnExport writes. A
 * model is registered with VisionEngine.CreateModel before each instance is built from its file
 * name, often with the three-bone skeleton from CreateSkinnedModel. The Export helper writes an
 * instance to a fresh VArchive, and the test reads the entries back as native structs. Each test
 * disposes what it made and, where it checks, confirms that the native object is no longer alive.
 */
using System.Collections.Generic;
using CSharpFramework.Math;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using VisionManaged;
using Xunit;

namespace VisionManaged.Tests
{
  public unsafe class EntityTests
  {
    /// <summary>
    /// An empty surface list, for models whose lighting method the test does not use.
    /// </summary>
    static readonly VisLightingMethod_e[] NoSurfaces = new VisLightingMethod_e[0];

    /// <summary>
    /// Each bone box spans -size..size in X and Y and 0..2*size in Z. The Hand bone of size 3
    /// therefore gives (-3,-3,0) to (3,3,6), which the bone-proxy test expects. x is the bone's
    /// offset along X.
    /// </summary>
    static VisSkeletalBone_cl Bone(string name, int parent, float size, float x)
    {
      hkvAlignedBBox box = new hkvAlignedBBox { m_vMin = new hkvVec3(-size, -size, 0), m_vMax = new hkvVec3(size, size, 2 * size) };
      return new VisSkeletalBone_cl(name, parent, box, new hkvVec3(x, 0, 0));
    }

    /// <summary>
    /// Registers a model with flags 32, a lightmapped surface and the chain Root -&gt; Spine -&gt;
    /// Hand. Each parent index points at the previous bone, and -1 marks the root.
    /// </summary>
    static void CreateSkinnedModel(string file)
    {
      VisionEngine.CreateModel(file, 32, new[] { VisLightingMethod_e.FullBright, VisLightingMethod_e.Lightmapping },
        Bone("Root", -1, 1, 0), Bone("Spine", 0, 2, 10), Bone("Hand", 1, 3, 25));
    }

    /// <summary>
    /// Writes one instance into a new archive and requires OnExport to report success even when it
    /// writes no entry, so callers can then inspect archive-&gt;Entries.
    /// </summary>
    static VArchive* Export(IEngineShapeInstance inst)
    {
      VArchive* archive = VArchive.Create();
      Assert.True(inst.OnExport(new SceneExportInfo { NativeShapeArchivePtr = (System.IntPtr)archive }));
      return archive;
    }

    [Fact]
    public void EntityIsCreatedFromClassAndModelTakesItsSettingsAndIsExported()
    {
      CreateSkinnedModel("entity_job.model");
      EngineInstanceEntity inst = new EngineInstanceEntity("VisBaseEntity_cl", "entity_job.model", new Shape3D("e"), null, true);
      VisBaseEntity_cl* entity = inst.GetEntity();

      inst.SetPosition(1, 2, 3);
      inst.SetVisibleBitmask(5);
      // Hiding forces the native bitmask to zero. Showing again must restore the 5 set before, as
      // the exported value confirms.
      inst.SetVisible(false);
      Assert.Equal(0u, entity->m_Object3D.m_iVisibleBitmask);
      inst.SetVisible(true);
      inst.SetLightInfluenceBitmask(6);
      inst.SetCastDynamicShadows(true);
      inst.SetCastStaticShadows(true);
      inst.SetPrimarySortingKey(7);
      VArchive* archive = Export(inst);

      Assert.Single(archive->Entries);
      Assert.Equal("VisBaseEntity_cl", archive->Entries[0].TypeName);
      VisBaseEntity_cl written = archive->Entries[0].Read<VisBaseEntity_cl>();
      Assert.Equal(5u, written.m_Object3D.m_iVisibleBitmask);
      Assert.Equal(2f, written.m_Object3D.m_vPosition.y);
      Assert.Equal(6u, written.m_iLightInfluenceBitmask);
      Assert.Equal(1, written.m_bCastShadows);
      Assert.True(written.m_bCastStaticShadows);
      Assert.Equal(7, written.m_iPrimarySortingKey);

      Assert.True(inst.HasBones());
      List<SkeletalBoneDesc> bones = new List<SkeletalBoneDesc>();
      inst.GetBones(bones);
      // Bones come back in skeleton order, each written here as name and parent index.
      Assert.Equal(new[] { "Root:-1", "Spine:0", "Hand:1" }, bones.ConvertAll(b => b.Name + ":" + b.iParent));
      Assert.True(inst.HasLightmappedMaterials());
      Assert.False(inst.HasLightgridMaterials());

      inst.DisposeObject();
      // After DisposeObject the native entity is gone and the wrapper drops its pointer.
      Assert.False(VisionEngine.IsAlive(entity));
      Assert.True(inst.GetEntity() == null);
    }

    [Fact]
    public void EntityWhoseModelHasNoSkeletonHasNoBones()
    {
      // No bones are passed, so the model has no skeleton and GetBones leaves the list empty.
      VisionEngine.CreateModel("no_skeleton.model", 0, new[] { VisLightingMethod_e.LightGrid });
      EngineInstanceEntity inst = new EngineInstanceEntity("VisBaseEntity_cl", "no_skeleton.model", new Shape3D("e"), null, true);
      List<SkeletalBoneDesc> bones = new List<SkeletalBoneDesc>();
      inst.GetBones(bones);
      Assert.False(inst.HasBones());
      Assert.Empty(bones);
      Assert.True(inst.HasLightgridMaterials());
      inst.DisposeObject();
    }

    [Theory]
    [InlineData(32, VisLightingMethod_e.Dynamic, false)]
    [InlineData(0, VisLightingMethod_e.Lightmapping, false)]
    public void LightmappedMaterialsNeedTheMeshFlagAndALightmappedSurface(int flags, VisLightingMethod_e surface, bool expected)
    {
      // Each row lacks one piece, either flag 32 or a Lightmapping surface, and gets false. The
      // first test shows that both together give true.
      VisionEngine.CreateModel("lightmapped.model", flags, new[] { VisLightingMethod_e.FullBright, surface });
      EngineInstanceEntity inst = new EngineInstanceEntity("VisBaseEntity_cl", "lightmapped.model", new Shape3D("e"), null, true);
      Assert.Equal(expected, inst.HasLightmappedMaterials());
      inst.DisposeObject();
    }

    [Theory]
    [InlineData(10f, 0f, 64)]
    [InlineData(0f, 500f, 64)]
    [InlineData(0f, 0f, 0)]
    public void ClipDistancesSetAndClearTheClipTestFlag(float near, float far, int expectedFlags)
    {
      VisionEngine.CreateModel("clip.model", 0, NoSurfaces);
      EngineInstanceEntity inst = new EngineInstanceEntity("VisBaseEntity_cl", "clip.model", new Shape3D("e"), null, true);
      // This first call sets both distances and so sets the clip-test flag. The 0,0 row then shows
      // that clearing both distances removes the flag, while either distance alone keeps it at 64.
      inst.SetClipDistances(50f, 100f);
      inst.SetClipDistances(near, far);
      VVisibilityData vis = inst.GetEntity()->m_visData;
      Assert.Equal(near, vis.m_fNearClipDistance);
      Assert.Equal(far, vis.m_fFarClipDistance);
      Assert.Equal(expectedFlags, vis.m_iVisTestFlags);
      inst.DisposeObject();
    }

    [Fact]
    public void CubemapEntityPassesEverySettingToItsCubeMapHandle()
    {
      VisionEngine.CreateModel("gizmo_link.model", 0, NoSurfaces);
      // A new cubemap handle starts with its preview hidden and no light influence.
      EngineInstanceCubemapEntity inst = new EngineInstanceCubemapEntity(new Shape3D("cubemap"));
      CubeMapHandle_cl* handle = inst.GetEntity();
      Assert.False(handle->m_Entity.m_bPreviewVisible);
      Assert.Equal(0u, handle->m_Entity.m_iLightInfluenceBitmask);

      inst.SetBlurPasses(3);
      inst.SetAutoGenMipMaps(true);
      inst.SetRenderFilterMask(9);
      inst.SetClipPlanes(0.5f, 800f);
      inst.SetUpdateParams(true, 2.5f, true);
      // One UpdateCubemap call is expected to leave a single update request in the exported
      // handle.
      inst.UpdateCubemap();
      EngineInstanceCubemapEntity notExported = new EngineInstanceCubemapEntity(new Shape3D("cubemap2"));
      // With export as entity turned off, OnExport still succeeds but writes nothing.
      notExported.SetExportAsEntity(false);
      Assert.Empty(Export(notExported)->Entries);
      notExported.DisposeObject();
      inst.SetExportAsEntity(true);
      VArchive* archive = Export(inst);

      Assert.Equal("CubeMapHandle_cl", archive->Entries[0].TypeName);
      CubeMapHandle_cl written = archive->Entries[0].Read<CubeMapHandle_cl>();
      Assert.Equal(3, written.m_iBlurPasses);
      Assert.True(written.m_bAutoGenMipMaps);
      Assert.Equal(9, written.m_iRenderFilterMask);
      Assert.Equal(0.5f, written.m_fNearClip);
      Assert.Equal(800f, written.m_fFarClip);
      Assert.True(written.m_bContinuousUpdate);
      Assert.Equal(2.5f, written.m_fUpdateInterval);
      Assert.True(written.m_bAlternatingUpdate);
      Assert.Equal(1, written.m_iUpdateRequests);

      inst.DisposeObject();
      Assert.False(VisionEngine.IsAlive(handle));
    }

    [Fact]
    public void BoneProxyIsMadeOnABoneFollowsItAndIsExported()
    {
      CreateSkinnedModel("bone_proxy.model");
      EngineInstanceEntity entity = new EngineInstanceEntity("VisBaseEntity_cl", "bone_proxy.model", new Shape3D("e"), null, true);
      // The proxy position is the entity position plus the bone offset. Entity X 100 plus the Hand
      // offset 25 gives 125, and after the entity moves to 200 the proxy reads 225.
      entity.SetPosition(100, 0, 0);
      EngineInstanceBoneProxy inst = new EngineInstanceBoneProxy(entity, "Hand");
      VSkeletalBoneProxyObject* proxy = inst.m_pBoneProxy;

      BoundingBox box = new BoundingBox();
      Assert.True(inst.GetLocalBoundingBox(ref box));
      Assert.Equal(new[] { -3f, -3f, 0f, 3f, 3f, 6f }, new[] { box.vMin_X, box.vMin_Y, box.vMin_Z, box.vMax_X, box.vMax_Y, box.vMax_Z });
      Vector3F pos = new Vector3F(), ori = new Vector3F();
      Assert.True(inst.GetPosition(ref pos));
      Assert.Equal(125f, pos.X);
      entity.SetPosition(200, 0, 0);
      // The orientation set on the entity carries over to the proxy unchanged, 45 in X.
      entity.SetOrientation(45, 0, 0);
      Assert.True(inst.GetPosition(ref pos));
      Assert.True(inst.GetOrientation(ref ori));
      Assert.Equal(new[] { 225f, 45f }, new[] { pos.X, ori.X });
      VArchiveEntry entry = Export(inst)->Entries[0];
      Assert.Equal("VSkeletalBoneProxyObject", entry.TypeName);
      Assert.Equal(225f, entry.Read<VSkeletalBoneProxyObject>().m_Object3D.m_vPosition.x);

      // The second Dispose must do nothing, and the native proxy is gone after the first.
      inst.Dispose();
      inst.Dispose();
      Assert.False(VisionEngine.IsAlive(proxy));
      entity.DisposeObject();
    }

    [Fact]
    public void BoneProxyOnAnEntityWithoutAModelHasNoBoundingBox()
    {
      // No model is registered under this name, so the proxy has no bone box. GetLocalBoundingBox
      // returns false and leaves the passed box as it was, still 2 in max X.
      EngineInstanceEntity entity = new EngineInstanceEntity("VisBaseEntity_cl", "not_registered.model", new Shape3D("e"), null, true);
      EngineInstanceBoneProxy inst = new EngineInstanceBoneProxy(entity, "Hand");
      BoundingBox box = new BoundingBox(1, 1, 1, 2, 2, 2);
      Assert.False(inst.GetLocalBoundingBox(ref box));
      Assert.Equal(2f, box.vMax_X);
      inst.Dispose();
      entity.DisposeObject();
    }
  }
}
