// Stand-in for the Vision engine's trigger boxes, custom volumes, mobile water and prefab instances. Not the
// engine: plain native structs; the trigger box's destroy-on-trigger flag sits at +717, where the plug-in writes it.
using System;
using System.Runtime.InteropServices;

/// <summary>An entity that fires when observed objects enter its box or sphere.</summary>
[StructLayout(LayoutKind.Explicit, Size = 728)]
public unsafe struct TriggerBoxEntity_cl
{
  [FieldOffset(0)] public VisBaseEntity_cl m_Entity;
  [FieldOffset(296)] public bool m_bIsSphere;
  [FieldOffset(300)] public hkvAlignedBBox m_AbsBox;
  [FieldOffset(324)] public hkvVec3 m_vSphereCenter;
  [FieldOffset(336)] public float m_fSphereRadius;
  [FieldOffset(340)] public int m_iObserverFlags;
  [FieldOffset(717)] public bool m_bDestroyOnTrigger;
  [FieldOffset(720)] public bool m_bEnabled;

  public static void SetObserverFlags(TriggerBoxEntity_cl* pEntity, int iFlags) { pEntity->m_iObserverFlags = iFlags; }
  public static void SetEnabled(TriggerBoxEntity_cl* pEntity, bool bEnabled) { pEntity->m_bEnabled = bEnabled; }
}

public unsafe struct TriggerBoxEntityWeakPtr
{
  public TriggerBoxEntity_cl* m_pTarget;

  public TriggerBoxEntity_cl* GetPtr()
  {
    return VisionEngine.IsAlive(m_pTarget) ? m_pTarget : null;
  }
}

/// <summary>A volume whose shape is a static mesh.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VCustomVolumeObject
{
  public VisObject3D_cl m_Object3D;
  public VisStaticMesh_cl* m_spStaticMesh;

  public VisStaticMesh_cl* GetStaticMesh() { return m_spStaticMesh; }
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

/// <summary>A water surface on a grid.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VMobileWater
{
  public VisObject3D_cl m_Object3D;
  public float m_fGridCellSizeX;
  public float m_fGridCellSizeY;
  public bool m_bUseRadialGrid;
  public bool m_bUseStaticLighting;
  public int m_iStaticLightingUpdates;
  public VCompiledEffect* m_pShaderEffect;
}

/// <summary>An instance of a prefab (a saved group of shapes).</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VPrefabInstance
{
  public VisObject3D_cl m_Object3D;
  public sbyte* m_szPrefabFile;
}
