// Stand-in for the Vision engine's static meshes: mesh resources, mesh instances, their submesh (geometry)
// instances, geometry collections, visibility objects and mesh components. Not the engine: plain native structs
// whose setters store what they are given and whose getters return what was stored.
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

/// <summary>A static mesh resource (a .vmesh file): mesh data with a file name.</summary>
public unsafe struct VisStaticMesh_cl
{
  public VBaseMesh m_Base;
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
  public fixed long m_spLightmaps[4];

  public VisStaticSubmesh_cl* GetOwnerSubmesh() { return m_pOwnerSubmesh; }
  public void SetVisibilityObject(VisVisibilityObject_cl* pVisObj) { m_pVisibilityObject = pVisObj; }
  public void SetLightInfluenceMask(ushort iMask) { m_iLightInfluenceMask = iMask; }
  public void SetCastsShadows(bool b) { m_bCastsShadows = b; }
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
  public uint m_iCollisionBitmask;
  public VisCollisionBehavior_e m_eCollisionBehavior;
  public VisWeldingType_e m_eWeldingType;
  public bool m_bCastPreDynamicShadows;
  public bool m_bCastStaticShadows;
  public bool m_bVisibilityDetermined;
  public bool m_bCreationFinished;
  public float m_fCustomLightmapScale;
  public VisSurfaceTextureSet_cl* m_pCustomVariant;

  public int AddRef() { return m_Object3D.m_Base.m_Base.AddRef(); }
  public int Release() { return m_Object3D.m_Base.m_Base.Release(); }

  public VisStaticMesh_cl* GetOwnerMesh() { return m_pMesh; }
  public int GetSubmeshCount() { return m_iSubmeshCount; }
  public VisStaticGeometryInstance_cl* GetSubmesh(int i) { return m_pSubmeshes + i; }
  public void SetVisibleBitmask(uint iMask) { m_Object3D.SetVisibleBitmask(iMask); }
  public void SetCollisionBitmask(uint iBits, VisCollisionBehavior_e eBehavior) { m_iCollisionBitmask = iBits; m_eCollisionBehavior = eBehavior; }
  public void SetWeldingType(VisWeldingType_e e) { m_eWeldingType = e; }
  public void SetCastPreDynamicShadows(bool b) { m_bCastPreDynamicShadows = b; }
  public void SetCastStaticShadows(bool b) { m_bCastStaticShadows = b; }
  public void SetCustomLightmapScale(float f) { m_fCustomLightmapScale = f; }
  public void SetCustomVariant(VisSurfaceTextureSet_cl* pSet) { m_pCustomVariant = pSet; }
  public void DetermineVisibility() { m_bVisibilityDetermined = true; }
  public void ReComputeVisibility() { DetermineVisibility(); }
  public void OnCreatedFinished() { m_bCreationFinished = true; }
}

/// <summary>An object that decides the visibility of what is assigned to it, by its box.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct VisVisibilityObject_cl
{
  public VisObject3D_cl m_Object3D;
  public VVisibilityData m_visData;
  public hkvAlignedBBox m_BoundingBox;

  public void SetVisTestFlags(int iFlags) { m_visData.SetVisTestFlags(iFlags); }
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

/// <summary>The LOD list of a static mesh: an array of mesh instance pointers.</summary>
public struct hg
{
}
