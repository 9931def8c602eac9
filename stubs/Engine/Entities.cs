// Stand-in for the Vision engine's entities, models (meshes, surfaces, skeletons), cube map handles and bone
// proxies. Not the engine: plain native structs whose fields sit at the byte offsets that the plug-in reads
// (entity +280 visibility data, bone +12 parent index and +20 bounding box, bone proxy +72 and +280).
// Models are registered by file name with VisionEngine.CreateModel; entities are created by class and model file.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public enum VisLightingMethod_e
{
  FullBright = 0,
  LightGrid = 1,
  Lightmapping = 2,
  Dynamic = 3,
}

public unsafe struct VHashString
{
  public sbyte* m_pString;
}

/// <summary>Textures of a surface: the diffuse texture and the auxiliary textures.</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct VisSurfaceTextures_cl
{
  [FieldOffset(0)] public VTextureObject* m_spDiffuseTexture;
  [FieldOffset(8)] public VTextureObject** m_spAuxiliaryTextures;
  [FieldOffset(16)] public int m_iAuxiliaryTextureCount;
}

/// <summary>A material of a mesh: its lighting method and (at +12) its textures.</summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
public unsafe struct VisSurface_cl
{
  [FieldOffset(8)] public VisLightingMethod_e m_eLightingMode;
  [FieldOffset(12)] public VisSurfaceTextures_cl m_Textures;
}

/// <summary>A set of replacement textures for a mesh's surfaces (a custom material set).</summary>
public unsafe struct VisSurfaceTextureSet_cl
{
  public VTypedObject m_Base;
  public int m_iSurfaceCount;
}

/// <summary>Mesh data shared by models and static meshes.</summary>
public unsafe struct VBaseMesh
{
  public VManagedResource m_Base;
  public int m_iMeshFlags;
  public int m_iSurfaceCount;
  public VisSurface_cl* m_pSurfaces;
  public int m_iSubmeshCount;
  public VisMeshBuffer_cl* m_pMeshBuffer;
  public bool m_bResourceFlag;
  public bool m_bStateFlag;

  public int GetSubmeshCount() { return m_iSubmeshCount; }
  public VisMeshBuffer_cl* GetMeshBuffer() { return m_pMeshBuffer; }
}

/// <summary>A bone: name, parent index at +12 and local bounding box (min xyz, max xyz) at +20.</summary>
[StructLayout(LayoutKind.Explicit, Size = 56)]
public unsafe struct VisSkeletalBone_cl
{
  [FieldOffset(0)] public VHashString m_sBoneName;
  [FieldOffset(12)] public int m_iParentIndex;
  [FieldOffset(20)] public hkvAlignedBBox m_BoundingBox;
  [FieldOffset(44)] public hkvVec3 m_vLocalTranslation;

  public VisSkeletalBone_cl(string name, int iParentIndex, hkvAlignedBBox box, hkvVec3 vLocalTranslation)
  {
    this = default;
    m_sBoneName.m_pString = VisionEngine.NewString(name);
    m_iParentIndex = iParentIndex;
    m_BoundingBox = box;
    m_vLocalTranslation = vLocalTranslation;
  }
}

public unsafe struct VisSkeleton_cl
{
  public int m_iBoneCount;
  public VisSkeletalBone_cl* m_pBones;
}

/// <summary>A model (animated mesh): a mesh with an optional skeleton.</summary>
public unsafe struct VDynamicMesh
{
  public VBaseMesh m_Base;
  public VisSkeleton_cl* m_pSkeleton;

  public void SetResourceFlag(int iFlag, bool bStatus)
  {
    if (bStatus)
      m_Base.m_Base.m_iResourceFlags |= iFlag;
    else
      m_Base.m_Base.m_iResourceFlags &= ~iFlag;
  }
}

/// <summary>Visibility settings of an object: clip distances and visibility test flags.</summary>
public struct VVisibilityData
{
  public float m_fNearClipDistance;
  public float m_fFarClipDistance;
  public int m_iVisTestFlags;

  public void SetNearClipDistance(float f) { m_fNearClipDistance = f; }
  public void SetFarClipDistance(float f) { m_fFarClipDistance = f; }
  public void SetVisTestFlags(int iFlags) { m_iVisTestFlags = iFlags; }
}

/// <summary>An entity: a 3D object with a model, lighting and shadow settings, and visibility data at +280.</summary>
[StructLayout(LayoutKind.Explicit, Size = 296)]
public unsafe struct VisBaseEntity_cl
{
  [FieldOffset(0)] public VisObject3D_cl m_Object3D;
  [FieldOffset(56)] public VDynamicMesh* m_pMesh;
  [FieldOffset(64)] public uint m_iLightInfluenceBitmask;
  [FieldOffset(68)] public int m_bCastShadows;
  [FieldOffset(72)] public bool m_bCastStaticShadows;
  [FieldOffset(73)] public sbyte m_iPrimarySortingKey;
  [FieldOffset(74)] public bool m_bPreviewVisible;
  [FieldOffset(80)] public VisSurfaceTextureSet_cl* m_pCustomTextureSet;
  [FieldOffset(280)] public VVisibilityData m_visData;

  public VDynamicMesh* GetMesh() { return m_pMesh; }
  public void SetCastShadows(int bStatus) { m_bCastShadows = bStatus; }
  public void SetLightInfluenceBitmask(uint iMask) { m_iLightInfluenceBitmask = iMask; }
}

/// <summary>A weak pointer to an entity: it answers null once the entity is deleted.</summary>
public unsafe struct VisBaseEntityWeakPtr
{
  public VisBaseEntity_cl* m_pTarget;

  public VisBaseEntity_cl* GetPtr()
  {
    return VisionEngine.IsAlive(m_pTarget) ? m_pTarget : null;
  }
}

/// <summary>An entity that renders the scene into a cube map.</summary>
[StructLayout(LayoutKind.Explicit, Size = 336)]
public unsafe struct CubeMapHandle_cl
{
  [FieldOffset(0)] public VisBaseEntity_cl m_Entity;
  [FieldOffset(296)] public int m_iBlurPasses;
  [FieldOffset(300)] public bool m_bAutoGenMipMaps;
  [FieldOffset(301)] public bool m_bContinuousUpdate;
  [FieldOffset(302)] public bool m_bAlternatingUpdate;
  [FieldOffset(304)] public int m_iRenderFilterMask;
  [FieldOffset(308)] public float m_fNearClip;
  [FieldOffset(312)] public float m_fFarClip;
  [FieldOffset(316)] public float m_fUpdateInterval;
  [FieldOffset(320)] public int m_iUpdateRequests;
}

public unsafe struct VisModuleSystemParent_cl
{
  public void* m_pParentModuleSystem;
}

/// <summary>An object bound to a bone of its parent entity: module-system parent at +72, bone index at +280.</summary>
[StructLayout(LayoutKind.Explicit, Size = 288)]
public unsafe struct VSkeletalBoneProxyObject
{
  [FieldOffset(0)] public VisObject3D_cl m_Object3D;
  [FieldOffset(72)] public VisModuleSystemParent_cl m_ModuleSystemParent;
  [FieldOffset(280)] public int m_iBoneIndex;

  /// <summary>Binds the proxy to the named bone of the entity's skeleton (bone index -1 if there is no such bone).</summary>
  public void AttachToEntityBone(VisBaseEntity_cl* pEntity, string boneName)
  {
    m_Object3D.m_pParent = (VisObject3D_cl*)pEntity;
    m_ModuleSystemParent.m_pParentModuleSystem = pEntity;
    m_iBoneIndex = -1;
    VisSkeleton_cl* pSkeleton = pEntity->m_pMesh == null ? null : pEntity->m_pMesh->m_pSkeleton;
    for (int i = 0; pSkeleton != null && i < pSkeleton->m_iBoneCount; i++)
      if (new string(pSkeleton->m_pBones[i].m_sBoneName.m_pString) == boneName)
        m_iBoneIndex = i;
  }
}

/// <summary>How an entity is linked to other shapes (opaque here).</summary>
public struct VShapeLinkConfig
{
}

public static unsafe partial class VisionEngine
{
  private static readonly Dictionary<string, Type> s_entityClasses = new Dictionary<string, Type>
  {
    { "VisBaseEntity_cl", typeof(VisBaseEntity_cl) },
    { "CubeMapHandle_cl", typeof(CubeMapHandle_cl) },
    { "TriggerBoxEntity_cl", typeof(TriggerBoxEntity_cl) },
    { "ClothEntity_cl", typeof(ClothEntity_cl) },
  };

  /// <summary>Creates an entity of a known class with the model registered under modelFile (none if it is not
  /// registered); null for an unknown class.</summary>
  public static VisBaseEntity_cl* CreateEntity(string className, string modelFile)
  {
    Type type;
    if (className == null || !s_entityClasses.TryGetValue(className, out type))
      return null;
    VisBaseEntity_cl* pEntity = (VisBaseEntity_cl*)New(type);
    pEntity->m_pMesh = FindResource<VDynamicMesh>(modelFile);
    pEntity->m_iLightInfluenceBitmask = 0xffffffff;
    pEntity->m_Object3D.m_iVisibleBitmask = 0xffffffff;
    pEntity->m_bPreviewVisible = true;
    return pEntity;
  }

  /// <summary>Registers a model under its file name: its mesh flags, one surface a lighting method each, and a
  /// skeleton of the given bones (none without bones).</summary>
  public static VDynamicMesh* CreateModel(string filename, int iMeshFlags, VisLightingMethod_e[] surfaces, params VisSkeletalBone_cl[] bones)
  {
    VDynamicMesh* pMesh = New<VDynamicMesh>();
    pMesh->m_Base.m_Base.m_szFilename = NewString(filename);
    pMesh->m_Base.m_iMeshFlags = iMeshFlags;
    pMesh->m_Base.m_iSurfaceCount = surfaces.Length;
    pMesh->m_Base.m_pSurfaces = NewArray<VisSurface_cl>(surfaces.Length);
    for (int i = 0; i < surfaces.Length; i++)
      pMesh->m_Base.m_pSurfaces[i].m_eLightingMode = surfaces[i];
    if (bones.Length > 0)
    {
      pMesh->m_pSkeleton = New<VisSkeleton_cl>();
      pMesh->m_pSkeleton->m_iBoneCount = bones.Length;
      pMesh->m_pSkeleton->m_pBones = NewArray<VisSkeletalBone_cl>(bones.Length);
      for (int i = 0; i < bones.Length; i++)
        pMesh->m_pSkeleton->m_pBones[i] = bones[i];
    }
    RegisterResource(filename, pMesh);
    return pMesh;
  }
}
