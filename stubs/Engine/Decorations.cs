// Stand-in for the Vision engine's terrain decoration groups (vegetation models placed many times) and billboard
// groups. Not the engine: plain native structs whose setters store what they are given.
using System;
using System.Runtime.InteropServices;
using CSharpFramework.Scene;

/// <summary>A decoration model resource, with the box that its rendering covers.</summary>
public unsafe struct IVTerrainDecorationModel
{
  public VManagedResource m_Base;
  public hkvAlignedBBox m_ModelRenderBox;
}

/// <summary>One placed decoration: transformation, scale and tint.</summary>
public struct VTerrainDecorationInstance
{
  public hkvVec3 m_vPosition;
  public hkvVec3 m_vOrientation;
  public float m_fScale;
  public uint m_iColor;
}

/// <summary>All instances of one decoration model.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VTerrainDecorationGroup
{
  public VisObject3D_cl m_Object3D;
  public IVTerrainDecorationModel* m_pModel;
  public int m_iNumInstances;
  public VTerrainDecorationInstance* m_pInstances;
  public float m_fFarClipDistance;
  public bool m_bUseStatics;
  public bool m_bCastDynamicShadows;
  public int m_iCollisionType;
  public float m_fCollisionCapsuleRadius;
  public uint m_iLightgridColor;

  public void SetFarClipDistance(float fDistance) { m_fFarClipDistance = fDistance; }
  public void SetUniqueID(long iID) { m_Object3D.m_Base.SetUniqueID(iID); }

  /// <summary>A group of the model with iCount zero-filled instances.</summary>
  public static VTerrainDecorationGroup* Create(IVTerrainDecorationModel* pModel, int iCount)
  {
    VTerrainDecorationGroup* p = VisionEngine.New<VTerrainDecorationGroup>();
    p->m_pModel = pModel;
    p->m_iNumInstances = iCount;
    p->m_pInstances = VisionEngine.NewArray<VTerrainDecorationInstance>(iCount);
    return p;
  }
}

/// <summary>A list of decoration groups.</summary>
public unsafe struct VTerrainDecorationGroupCollection
{
  public int m_iCount;
  public VTerrainDecorationGroup** m_pGroups;

  public int GetSize() { return m_iCount; }
  public VTerrainDecorationGroup* GetAt(int i) { return m_pGroups[i]; }

  /// <summary>A collection of iCount group slots, filled by the caller.</summary>
  public static VTerrainDecorationGroupCollection* Create(int iCount)
  {
    VTerrainDecorationGroupCollection* p = VisionEngine.New<VTerrainDecorationGroupCollection>();
    p->m_iCount = iCount;
    p->m_pGroups = (VTerrainDecorationGroup**)VisionEngine.NewArray<IntPtr>(iCount);
    return p;
  }
}

/// <summary>One billboard: its world pivot, its size and its rectangle (u0, v0, u1, v1) of the texture.</summary>
public unsafe struct VBillboard
{
  public hkvVec3 m_vPivot;
  public float m_fSizeX;
  public float m_fSizeY;
  public fixed float m_fUV[4];
}

/// <summary>A mesh of camera-facing quads, one per billboard.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VBillboardGroupInstance
{
  public VisStaticMeshInstance_cl m_MeshInstance;
  public TransparencyType m_eTransparency;
  public bool m_bDeferredLighting;
  public int m_iShaderAssignments;
  public float m_fNearClip;
  public float m_fFarClip;
  public float m_fRelCenterX;
  public float m_fRelCenterY;
  public uint m_iColor;
  public bool m_bUseBrightness;
  public VTextureObject* m_pTexture;
  public int m_iBillboardCount;
  public VBillboard* m_pBillboards;

  public void SetBlendMode(TransparencyType transp, bool bDeferredLighting) { m_eTransparency = transp; m_bDeferredLighting = bDeferredLighting; }
  public void ReassignShader() { m_iShaderAssignments++; }
  public void SetClipDistances(float fNear, float fFar) { m_fNearClip = fNear; m_fFarClip = fFar; }
}

namespace VisionManaged
{
  public static unsafe class VGNative
  {
    /// <summary>Deletes a decoration group collection with its groups.</summary>
    public static void vdelete(VTerrainDecorationGroupCollection* p)
    {
      for (int i = 0; i < p->m_iCount; i++)
      {
        VisionEngine.Delete(p->m_pGroups[i]->m_pInstances);
        VisionEngine.Delete(p->m_pGroups[i]);
      }
      VisionEngine.Delete(p->m_pGroups);
      VisionEngine.Delete(p);
    }
  }
}
