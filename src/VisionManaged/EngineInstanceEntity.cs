/*
 * Owns one native entity, created in the constructor from a class name and model file and reached
 * through a weak pointer. Every operation resolves the entity through GetEntity, which returns
 * null after disposal or when the pointer has no target; most setters then do nothing. Visibility
 * combines a flag and a bitmask in UpdateVisibleBitmask, so changing either one re-pushes the
 * effective mask. The class also sets lighting, shadows, clip distances and materials, answers
 * lighting-mode queries over mesh surfaces, and lists skeleton bones. OnExport writes the entity
 * into the native shape archive.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using ManagedFramework;

namespace VisionManaged
{
  public unsafe partial class EngineInstanceEntity : IEngineInstanceObject3D
  {
    /// <summary>
    /// Byte offsets and flag values used for raw native reads and flag tests; they must match the
    /// native layout and constants.
    /// </summary>
    private const int VisibilityDataOffset = 280;
    private const int BoneParentIndexOffset = 12;
    private const int ClipDistanceTestFlag = 64;
    private const int LightmappedMeshFlag = 32;

    private VShapeLinkConfig* m_pCustomLinkInfo;
    /// <summary>
    /// Null after DisposeObject; while set, its target can still be null.
    /// </summary>
    private VisBaseEntityWeakPtr* m_pEntityWP;
    private uint m_iVisibleBitmask;
    private bool m_bVisible;

    public EngineInstanceEntity(string entityClass, string modelFile, Shape3D ownerShape, VShapeLinkConfig* pCustomLinkInfo, bool bVisible)
    {
      m_pCustomLinkInfo = pCustomLinkInfo;
      // All bits set, so the entity is visible in every context until SetVisibleBitmask narrows
      // it.
      m_iVisibleBitmask = 0xffffffff;
      m_bVisible = bVisible;
      m_pEntityWP = VisionEngine.New<VisBaseEntityWeakPtr>();
      m_pEntityWP->m_pTarget = VisionEngine.CreateEntity(entityClass, modelFile);
      // Pushes the initial visibility, so an entity created with bVisible false starts with mask
      // 0.
      UpdateVisibleBitmask();
    }

    public override void DisposeObject()
    {
      if (m_pEntityWP == null)
        return;
      // The entity is deleted before the weak pointer, while GetEntity can still resolve it; a
      // second call returns early at the null check.
      VisionEngine.Delete(GetEntity());
      VisionEngine.Delete(m_pEntityWP);
      m_pEntityWP = null;
    }

    public void UpdateVisibleBitmask()
    {
      if (GetEntity() != null)
        ManagedModule.Vision_VisBaseEntity_cl_SetVisibleBitmask(GetEntity(), m_bVisible ? m_iVisibleBitmask : 0);
    }

    public void SetPreviewVisible(bool bStatus)
    {
      if (GetEntity() != null)
        NativeMethods.SetPreviewVisible(GetEntity(), bStatus);
    }

    public override void SetVisible(bool bStatus)
    {
      m_bVisible = bStatus;
      UpdateVisibleBitmask();
    }

    public override bool OnExport(SceneExportInfo info)
    {
      // The check runs only in debug builds; otherwise a null entity reaches WriteObject.
      Debug.Assert(GetEntity() != null);
      VArchive* archive = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
      NativeMethods.WriteObject(archive, (VTypedObject*)GetEntity());
      return true;
    }

    public override void* GetObject3D()
    {
      return GetEntity();
    }

    public void SetVisibleBitmask(uint iMask)
    {
      m_iVisibleBitmask = iMask;
      UpdateVisibleBitmask();
    }

    public void SetLightInfluenceBitmask(uint iMask)
    {
      if (GetEntity() != null)
        NativeMethods.SetLightInfluenceBitmask(GetEntity(), iMask);
    }

    public void SetCastDynamicShadows(bool bStatus)
    {
      if (GetEntity() != null)
        NativeMethods.SetCastShadows(GetEntity(), bStatus ? 1 : 0);
    }

    public void SetCastStaticShadows(bool bStatus)
    {
      if (GetEntity() != null)
        NativeMethods.SetCastStaticShadows(GetEntity(), bStatus);
    }

    public void SetCustomMaterialSet(CustomMaterialSetProvider set)
    {
      VisBaseEntity_cl* entity = GetEntity();
      if (entity == null)
        return;
      if (set == null)
        NativeMethods.SetCustomTextureSet(entity, null);
      else
        NativeMethods.SetCustomTextureSet(entity, (VisSurfaceTextureSet_cl*)set.GetTextureSet());
    }

    public void SetClipDistances(float fNear, float fFar)
    {
      VisBaseEntity_cl* entity = GetEntity();
      if (entity == null)
        return;
      // The visibility data is read at a fixed byte offset inside the entity.
      VVisibilityData* visData = (VVisibilityData*)((byte*)entity + VisibilityDataOffset);
      NativeMethods.SetNearClipDistance(visData, fNear);
      NativeMethods.SetFarClipDistance(entity, fFar);
      // For example, near 0 and far 500 set flag 64, while near 0 and far 0 pass 0 and turn the
      // distance test off.
      int flags = (fNear > 0f || fFar > 0f) ? ClipDistanceTestFlag : 0;
      NativeMethods.SetVisTestFlags(visData, flags);
    }

    public void SetPrimarySortingKey(sbyte iValue)
    {
      if (GetEntity() != null)
        NativeMethods.SetPrimarySortingKey(GetEntity(), iValue);
    }

    public bool HasLightmappedMaterials()
    {
      if (GetEntity() == null || NativeMethods.HasMesh(GetEntity()) == 0)
        return false;
      VDynamicMesh* mesh = NativeMethods.GetMesh(GetEntity());
      // The mesh-level flag is checked first, so no surface is scanned when it is clear; the
      // lightgrid query has no such check.
      if ((NativeMethods.GetMeshFlags(mesh) & LightmappedMeshFlag) == 0)
        return false;
      int surfaceCount = NativeMethods.GetSurfaceCount((VBaseMesh*)mesh);
      for (int i = 0; i < surfaceCount; i++)
      {
        VisSurface_cl* surface = NativeMethods.GetSurface((VBaseMesh*)mesh, i);
        // Returns on the first lightmapped surface; a mesh with zero surfaces gives false.
        if (NativeMethods.GetLightingMode(surface) == VisLightingMethod_e.Lightmapping)
          return true;
      }
      return false;
    }

    public bool HasLightgridMaterials()
    {
      if (GetEntity() == null || NativeMethods.HasMesh(GetEntity()) == 0)
        return false;
      VDynamicMesh* mesh = NativeMethods.GetMesh(GetEntity());
      int surfaceCount = NativeMethods.GetSurfaceCount((VBaseMesh*)mesh);
      for (int i = 0; i < surfaceCount; i++)
      {
        if (NativeMethods.GetLightingMode(NativeMethods.GetSurface((VBaseMesh*)mesh, i)) == VisLightingMethod_e.LightGrid)
          return true;
      }
      return false;
    }

    public VisBaseEntity_cl* GetEntity()
    {
      if (m_pEntityWP == null)
        return null;
      return NativeMethods.GetWeakPtrTarget(m_pEntityWP);
    }

    /// <summary>
    /// Appends one entry per bone in skeleton order without clearing the list; a null mesh or
    /// skeleton adds nothing.
    /// </summary>
    public static void GetBones(VDynamicMesh* pModel, List<SkeletalBoneDesc> pList)
    {
      if (pModel == null || NativeMethods.GetSkeleton(pModel) == null)
        return;
      VisSkeleton_cl* skeleton = NativeMethods.GetSkeleton(pModel);
      int boneCount = NativeMethods.GetBoneCount(skeleton);
      for (int i = 0; i < boneCount; i++)
      {
        VisSkeletalBone_cl* bone = NativeMethods.GetBone(skeleton, i);
        string name = ConversionUtils.VStringToString(NativeMethods.GetHashStringText((VHashString*)bone));
        // The parent index is read raw, BoneParentIndexOffset bytes into the bone.
        int parent = *(int*)((byte*)bone + BoneParentIndexOffset);
        pList.Add(new SkeletalBoneDesc(name, parent));
      }
    }

    public void GetBones(List<SkeletalBoneDesc> pList)
    {
      VisBaseEntity_cl* entity = GetEntity();
      if (entity == null)
        return;
      // GetMesh may return null; the static overload handles that by returning early.
      GetBones(NativeMethods.GetMesh(entity), pList);
    }

    public bool HasBones()
    {
      VisBaseEntity_cl* entity = GetEntity();
      if (entity == null)
        return false;
      VDynamicMesh* mesh = NativeMethods.GetMesh(entity);
      // A skeleton with zero bones counts as having no bones.
      if (mesh == null || NativeMethods.GetSkeleton(mesh) == null || NativeMethods.GetBoneCount(NativeMethods.GetSkeleton(mesh)) == 0)
        return false;
      return true;
    }
  }
}
