// Stand-in for the Vision engine's trigger boxes, custom volumes, cloth entities, mobile water and prefab
// instances. Not the engine: plain native structs; the trigger box's destroy-on-trigger flag sits at +717, where
// the plug-in writes it, its sphere at +688/+712 and its enabled flag at +720. Nothing is simulated: a cloth mesh
// is made from a model registered by file name and holds the constraints handed to it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>An entity that fires when observed objects enter its box or sphere.</summary>
[StructLayout(LayoutKind.Explicit, Size = 728)]
public unsafe struct TriggerBoxEntity_cl
{
  [FieldOffset(0)] public VisBaseEntity_cl m_Entity;
  [FieldOffset(296)] public bool m_bIsSphere;
  [FieldOffset(300)] public hkvAlignedBBox m_AbsBox;
  [FieldOffset(324)] public int m_iObserverFlags;
  [FieldOffset(688)] public hkvVec3 m_vSphereCenter;
  [FieldOffset(712)] public float m_fSphereRadius;
  [FieldOffset(717)] public bool m_bDestroyOnTrigger;
  [FieldOffset(720)] public bool m_bEnabled;

  public static void SetObserverFlags(TriggerBoxEntity_cl* pEntity, int iFlags) { pEntity->m_iObserverFlags = iFlags; }
  public static void SetEnabled(TriggerBoxEntity_cl* pEntity, bool bEnabled) { pEntity->m_bEnabled = bEnabled; }

  public void SetAbsBox(hkvAlignedBBox box) { m_bIsSphere = false; m_AbsBox = box; }
  public void SetSphere(hkvVec3 vCenter, float fRadius) { m_bIsSphere = true; m_vSphereCenter = vCenter; m_fSphereRadius = fRadius; }
}

public unsafe struct TriggerBoxEntityWeakPtr
{
  public TriggerBoxEntity_cl* m_pTarget;

  public TriggerBoxEntity_cl* GetPtr()
  {
    return VisionEngine.IsAlive(m_pTarget) ? m_pTarget : null;
  }
}

/// <summary>A volume whose shape is a static mesh (held by reference).</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VCustomVolumeObject
{
  public VisObject3D_cl m_Object3D;
  public VisStaticMesh_cl* m_spStaticMesh;

  public VisStaticMesh_cl* GetStaticMesh() { return m_spStaticMesh; }

  public void SetStaticMesh(VisStaticMesh_cl* pMesh)
  {
    if (pMesh != null)
      pMesh->m_Base.m_Base.m_Base.AddRef();
    if (m_spStaticMesh != null)
      m_spStaticMesh->m_Base.m_Base.m_Base.Release();
    m_spStaticMesh = pMesh;
  }
}

/// <summary>The editor's mesh of a volume (opaque here).</summary>
public unsafe struct StaticMeshObjectPtr
{
  public VisStaticMesh_cl* m_pMesh;
}

/// <summary>The display mesh of a light clipping volume (opaque here).</summary>
public unsafe struct LightClippingVolumeRenderMeshPtr
{
  public VisStaticMesh_cl* m_pMesh;
}

/// <summary>The simulated mesh of a cloth entity, made from its model, with the constraints that act on it.</summary>
public unsafe struct VClothMesh
{
  public VDynamicMesh* m_pSourceMesh;
  public int m_iVertexCount;

  public List<IntPtr> Constraints
  {
    get { fixed (VClothMesh* self = &this) return VisionEngine.GetData<List<IntPtr>>(self); }
  }

  public void AddConstraint(VisParticleConstraint_cl* pConstraint, bool bCloneConstraint)
  {
    if (pConstraint != null)
      Constraints.Add((IntPtr)pConstraint);
  }

  public void RemoveConstraint(VisParticleConstraint_cl* pConstraint) { Constraints.Remove((IntPtr)pConstraint); }
}

/// <summary>An entity whose mesh is simulated as cloth.</summary>
[StructLayout(LayoutKind.Explicit, Size = 336)]
public unsafe struct ClothEntity_cl
{
  [FieldOffset(0)] public VisBaseEntity_cl m_Entity;
  [FieldOffset(296)] public VClothMesh* m_pClothMesh;
  [FieldOffset(304)] public float m_fPhysicsTicks;
  [FieldOffset(308)] public float m_fGravity;
  [FieldOffset(312)] public int m_bSimulateWhenVisible;
  [FieldOffset(316)] public int m_iInitialTickCount;
  [FieldOffset(320)] public int m_iTicksRun;

  /// <summary>Takes the model registered under the file name and makes the cloth mesh from it; false if none is.</summary>
  public bool SetMeshModel(string szModelFile)
  {
    m_Entity.m_pMesh = VisionEngine.FindResource<VDynamicMesh>(szModelFile);
    if (m_Entity.m_pMesh == null)
      return false;
    m_pClothMesh = VisionEngine.New<VClothMesh>();
    m_pClothMesh->m_pSourceMesh = m_Entity.m_pMesh;
    VisMeshBuffer_cl* pBuffer = m_Entity.m_pMesh->m_Base.GetMeshBuffer();
    m_pClothMesh->m_iVertexCount = pBuffer == null ? 0 : pBuffer->m_iVertexCount;
    return true;
  }

  public VClothMesh* GetClothMesh() { return m_pClothMesh; }
  public void SetPhysicsTicks(int iTicks) { m_fPhysicsTicks = iTicks; }
  public void SetGravity(float fGravity) { m_fGravity = fGravity; }
  public void SetSimulateWhenVisible(bool bStatus) { m_bSimulateWhenVisible = bStatus ? 1 : 0; }
  public void SetInitialTickCount(int iCount) { m_iInitialTickCount = iCount; }
  public void RunInitialPhysicsTicks() { m_iTicksRun += m_iInitialTickCount; }
}

/// <summary>A weak pointer to a cloth entity.</summary>
public unsafe struct ClothEntityPtr
{
  public ClothEntity_cl* m_pTarget;

  public VisBaseEntity_cl* GetPtr()
  {
    return VisionEngine.IsAlive(m_pTarget) ? (VisBaseEntity_cl*)m_pTarget : null;
  }
}

/// <summary>A water surface on a grid (an entity).</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VMobileWater
{
  public VisBaseEntity_cl m_Entity;
  public float m_fGridCellSizeX;
  public float m_fGridCellSizeY;
  public bool m_bUseRadialGrid;
  public bool m_bUseStaticLighting;
  public int m_iStaticLightingUpdates;
  public VCompiledEffect* m_pShaderEffect;
}

/// <summary>An instance of a prefab (a saved group of shapes), an entity that names its prefab file.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VPrefabInstance
{
  public VisBaseEntity_cl m_Entity;
  public sbyte* m_szPrefabFile;
}
