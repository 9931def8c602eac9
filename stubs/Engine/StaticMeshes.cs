// Stand-in for the Vision engine's static meshes: mesh resources (registered by file name with CreateStaticMesh),
// mesh instances, their submesh (geometry) instances, geometry collections, visibility objects and mesh components.
// Not the engine: plain native structs whose setters store what they are given and whose getters return what was
// stored.
using System;
using System.Runtime.InteropServices;

public enum VisWeldingType_e
{
  VIS_WELDING_TYPE_NONE = 0,
  VIS_WELDING_TYPE_ONE_SIDED = 1,
  VIS_WELDING_TYPE_TWO_SIDED = 2,
}

/// <summary>Vertex and index data of a mesh.</summary>
public unsafe struct VisMeshBuffer_cl
{
  public enum MB_PrimitiveType_e
  {
    MESHBUFFER_PRIMTYPE_TRILIST = 0,
    MESHBUFFER_PRIMTYPE_TRISTRIP = 1,
    MESHBUFFER_PRIMTYPE_INDEXED_TRILIST = 2,
    MESHBUFFER_PRIMTYPE_INDEXED_TRISTRIP = 3,
    MESHBUFFER_PRIMTYPE_LINELIST = 4,
  }

  public VTypedObject m_Base;
  public MB_PrimitiveType_e m_ePrimitiveType;
  public int m_iVertexCount;
  public hkvVec3* m_pVertices;
  public int m_iIndexCount;
  public ushort* m_pIndices;

  public MB_PrimitiveType_e GetPrimitiveType() { return m_ePrimitiveType; }
}

/// <summary>A static mesh resource (a .vmesh file): mesh data with a file name and its submeshes.</summary>
public unsafe struct VisStaticMesh_cl
{
  public VBaseMesh m_Base;
  public VisStaticSubmesh_cl* m_pSubmeshes;

  /// <summary>Makes pInst an instance of this mesh: one geometry instance per submesh.</summary>
  public VisStaticMeshInstance_cl* CreateInstance(VisStaticMeshInstance_cl* pInst, bool bNotifyPhysics)
  {
    fixed (VisStaticMesh_cl* self = &this)
      pInst->m_pMesh = self;
    pInst->m_iSubmeshCount = m_Base.m_iSubmeshCount;
    pInst->m_pSubmeshes = VisionEngine.NewArray<VisStaticGeometryInstance_cl>(m_Base.m_iSubmeshCount);
    for (int i = 0; i < m_Base.m_iSubmeshCount; i++)
      pInst->m_pSubmeshes[i].m_pOwnerSubmesh = m_pSubmeshes + i;
    if (bNotifyPhysics)
      pInst->OnCreatedFinished();
    return pInst;
  }
}

/// <summary>The resource view of a static mesh: its file name.</summary>
public unsafe struct VisStaticMeshResource_cl
{
  public VManagedResource m_Base;

  public sbyte* GetFilename() { return m_Base.m_szFilename; }
}

/// <summary>A submesh of a static mesh resource.</summary>
public struct VisStaticSubmesh_cl
{
  public ushort m_ushLightMask;
  public bool m_bHasLightmaps;

  public bool HasLightmaps() { return m_bHasLightmaps; }
}

/// <summary>One submesh of a mesh instance as placed in the scene.</summary>
public unsafe struct VisStaticGeometryInstance_cl
{
  public VisTypedEngineObject_cl m_Base;
  public VisStaticSubmesh_cl* m_pOwnerSubmesh;
  public VisVisibilityObject_cl* m_pVisibilityObject;
  public ushort m_iLightInfluenceMask;
  public bool m_bCastsShadows;
  public float m_fFarClipDistance;
  public fixed long m_spLightmaps[4];

  public VisStaticSubmesh_cl* GetOwnerSubmesh() { return m_pOwnerSubmesh; }
  public void SetVisibilityObject(VisVisibilityObject_cl* pVisObj) { m_pVisibilityObject = pVisObj; }
  public void SetLightInfluenceMask(ushort iMask) { m_iLightInfluenceMask = iMask; }
  public void SetCastsShadows(bool b) { m_bCastsShadows = b; }
  public void SetFarClipDistance(float f) { m_fFarClipDistance = f; }
  public VTextureObject* GetLightmap(int iIndex) { return (VTextureObject*)m_spLightmaps[iIndex]; }
}

/// <summary>A growing list of geometry instances.</summary>
public unsafe struct VisStaticGeometryInstanceCollection_cl
{
  public int m_iCount;
  public int m_iCapacity;
  public VisStaticGeometryInstance_cl** m_pData;

  public uint GetSize() { return (uint)m_iCount; }
  public VisStaticGeometryInstance_cl** GetDataPtr() { return m_pData; }
  public void Clear() { m_iCount = 0; }

  public void AddEntry(VisStaticGeometryInstance_cl* pInst)
  {
    if (m_iCount == m_iCapacity)
    {
      int iNewCapacity = System.Math.Max(8, m_iCapacity * 2);
      VisStaticGeometryInstance_cl** pNew = (VisStaticGeometryInstance_cl**)VisionEngine.NewArray<IntPtr>(iNewCapacity);
      for (int i = 0; i < m_iCount; i++)
        pNew[i] = m_pData[i];
      VisionEngine.Delete(m_pData);
      m_pData = pNew;
      m_iCapacity = iNewCapacity;
    }
    m_pData[m_iCount++] = pInst;
  }
}

/// <summary>A static mesh placed in the scene, with its submesh instances.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VisStaticMeshInstance_cl
{
  public enum VisCollisionBehavior_e
  {
    VIS_COLLISION_DISABLE = 0,
    VIS_COLLISION_ENABLE = 1,
    VIS_COLLISION_CUSTOM = 2,
  }

  public VisObject3D_cl m_Object3D;
  public VisStaticMesh_cl* m_pMesh;
  public int m_iSubmeshCount;
  public VisStaticGeometryInstance_cl* m_pSubmeshes;
  public hkvVec3 m_vScale;
  public hkvVec3 m_vLightGridSamplePos;
  public uint m_iCollisionBitmask;
  public VisCollisionBehavior_e m_eCollisionBehavior;
  public VisWeldingType_e m_eWeldingType;
  public bool m_bCastStaticShadows;
  public bool m_bVisibilityDetermined;
  public bool m_bCreationFinished;
  public float m_fCustomLightmapScale;
  public VisSurfaceTextureSet_cl* m_pCustomVariant;

  public int AddRef() { return m_Object3D.m_Base.m_Base.AddRef(); }
  /// <summary>Drops a reference; the last one frees the submesh instances with the instance.</summary>
  public int Release()
  {
    if (m_Object3D.m_Base.m_Base.m_iRefCount == 1)
      VisionEngine.Delete(m_pSubmeshes);
    return m_Object3D.m_Base.m_Base.Release();
  }

  public VisStaticMesh_cl* GetOwnerMesh() { return m_pMesh; }
  public int GetSubmeshCount() { return m_iSubmeshCount; }
  public VisStaticGeometryInstance_cl* GetSubmesh(int i) { return m_pSubmeshes + i; }
  public void SetVisibleBitmask(uint iMask) { m_Object3D.SetVisibleBitmask(iMask); }
  public void SetScaling(float x, float y, float z) { m_vScale = new hkvVec3(x, y, z); }
  public void SetLightGridSamplePosition(float x, float y, float z) { m_vLightGridSamplePos = new hkvVec3(x, y, z); }
  public void SetCollisionBitmask(uint iBits, VisCollisionBehavior_e eBehavior) { m_iCollisionBitmask = iBits; m_eCollisionBehavior = eBehavior; }
  public void SetWeldingType(VisWeldingType_e e) { m_eWeldingType = e; }
  public void SetCastPreDynamicShadows(bool b) { SetCastStaticShadows(b); }
  public void SetCastStaticShadows(bool b) { m_bCastStaticShadows = b; }
  public void SetCustomLightmapScale(float f) { m_fCustomLightmapScale = f; }
  public void SetCustomVariant(VisSurfaceTextureSet_cl* pSet) { m_pCustomVariant = pSet; }
  public void DetermineVisibility() { m_bVisibilityDetermined = true; }
  public void ReComputeVisibility() { DetermineVisibility(); }
  public void OnCreatedFinished() { m_bCreationFinished = true; }

  /// <summary>Appends copies of the source instance's submesh instances (the instance becomes a combined mesh).</summary>
  public void AddSubmeshes(VisStaticMeshInstance_cl* pSource)
  {
    VisStaticGeometryInstance_cl* pNew = VisionEngine.NewArray<VisStaticGeometryInstance_cl>(m_iSubmeshCount + pSource->m_iSubmeshCount);
    for (int i = 0; i < m_iSubmeshCount; i++)
      pNew[i] = m_pSubmeshes[i];
    for (int i = 0; i < pSource->m_iSubmeshCount; i++)
      pNew[m_iSubmeshCount + i] = pSource->m_pSubmeshes[i];
    VisionEngine.Delete(m_pSubmeshes);
    m_pSubmeshes = pNew;
    m_iSubmeshCount += pSource->m_iSubmeshCount;
  }
}

/// <summary>An object that decides the visibility of what is assigned to it, by its box.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct VisVisibilityObject_cl
{
  public VisObject3D_cl m_Object3D;
  public VVisibilityData m_visData;
  public hkvAlignedBBox m_BoundingBox;

  public void SetVisTestFlags(int iFlags) { m_visData.SetVisTestFlags(iFlags); }
  public void SetWorldSpaceBoundingBox(hkvAlignedBBox box) { m_BoundingBox = box; }
}

/// <summary>A zone of the scene (opaque here).</summary>
public struct VisZoneResource_cl
{
  public VManagedResource m_Base;
}

/// <summary>The mesh-painting component of a mesh instance.</summary>
public unsafe struct VMeshPaintingComponent
{
  public IVObjectComponent m_Base;
  public int m_iTransformationChanges;

  private static VType* s_pClassType;

  public static VType* GetClassTypeId()
  {
    if (s_pClassType == null)
    {
      s_pClassType = VisionEngine.New<VType>();
      s_pClassType->m_szClassName = VisionEngine.NewString("VMeshPaintingComponent");
    }
    return s_pClassType;
  }

  public void TransformationChanged() { m_iTransformationChanges++; }
}

/// <summary>A smart pointer to a mesh instance (the LOD list is an array of them): it holds one reference.</summary>
public unsafe struct VisStaticMeshInstancePtr
{
  public VisStaticMeshInstance_cl* m_pPtr;

  public void Set(VisStaticMeshInstance_cl* p)
  {
    if (p != null)
      p->AddRef();
    if (m_pPtr != null)
      m_pPtr->Release();
    m_pPtr = p;
  }
}

public static unsafe partial class VisionEngine
{
  /// <summary>Registers a static mesh file by name with the given submeshes (light masks, lightmap flags).</summary>
  public static VisStaticMesh_cl* CreateStaticMesh(string filename, params VisStaticSubmesh_cl[] submeshes)
  {
    VisStaticMesh_cl* pMesh = New<VisStaticMesh_cl>();
    pMesh->m_Base.m_Base.m_szFilename = NewString(filename);
    pMesh->m_Base.m_iSubmeshCount = submeshes.Length;
    pMesh->m_pSubmeshes = NewArray<VisStaticSubmesh_cl>(submeshes.Length);
    for (int i = 0; i < submeshes.Length; i++)
      pMesh->m_pSubmeshes[i] = submeshes[i];
    RegisterResource(filename, pMesh);
    return pMesh;
  }
}
