/*
 * Wraps a native cloth entity that is created by class name and given a mesh file. The entity is
 * held through a pointer wrapper allocated alongside it. Every access goes through GetClothEntity,
 * which reads the wrapper's pointer, so most methods do nothing when that pointer is null.
 * Constraints are attached to the entity's cloth mesh rather than to the entity. Visibility is the
 * stored bitmask, or 0 while hidden.
 */
using ManagedFramework;
using CSharpFramework;
using CSharpFramework.Shapes;
using CSharpFramework.Scene;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace VisionManaged
{
  public class EngineInstanceClothObject : IEngineInstanceObject3D
  {
    bool m_bVisible;
    uint m_iVisibleBitmask;

    unsafe ClothEntityPtr* m_pEntityWP;

    float m_fScaleX, m_fScaleY, m_fScaleZ;
    float m_fYaw, m_fPitch, m_fRoll;

    public unsafe EngineInstanceClothObject(string meshFile)
    {
      // The wrapper is created first, and the new entity is stored as its target. The mesh file is
      // then applied to that entity.
      m_pEntityWP = VisionEngine.New<ClothEntityPtr>();
      m_pEntityWP->m_pTarget = (ClothEntity_cl*)VisionEngine.CreateEntity("ClothEntity_cl", null);
      m_pEntityWP->m_pTarget->SetMeshModel(meshFile);
    }

    public unsafe override void DisposeObject()
    {
      if (m_pEntityWP == null)
        return;
      // The cloth mesh is fetched through the entity, so it is deleted before the entity. The
      // wrapper goes last because GetClothEntity reads it.
      VisionEngine.Delete(GetClothMesh());
      VisionEngine.Delete(GetClothEntity());
      VisionEngine.Delete(m_pEntityWP);
      m_pEntityWP = null;
    }

    public override void SetVisible([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
      m_bVisible = bStatus;
      UpdateVisibleBitmask();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool OnExport(SceneExportInfo info)
    {
      unsafe
      {
        Debug.Assert(GetClothEntity() != null);
        VArchive* pArchive = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
        pArchive->WriteObject((VTypedObject*)GetClothEntity());
        return true;
      }
    }

    public unsafe override void* GetObject3D()
    {
      return GetClothEntity();
    }

    public unsafe void AddConstraint(EngineInstanceConstraint pConstraint)
    {
      // Without a cloth mesh the constraint is ignored. Removing before adding lets this be called
      // again for a constraint that is already attached.
      VClothMesh* pCloth = GetClothMesh();
      if (pCloth == null) return;
      pCloth->RemoveConstraint(pConstraint.GetConstraint());
      pCloth->AddConstraint(pConstraint.GetConstraint(), false);
    }

    public unsafe void RemoveConstraint(EngineInstanceConstraint pConstraint)
    {
      VClothMesh* pCloth = GetClothMesh();
      if (pCloth != null)
        pCloth->RemoveConstraint(pConstraint.GetConstraint());
    }

    /// <summary>
    /// All four settings are forwarded together; none are stored here, so nothing is kept if the
    /// entity is missing.
    /// </summary>
    public unsafe void SetPhysicsProperties(int iTicks, [MarshalAs(UnmanagedType.U1)]bool bWhenVisible, float fGravity, int iInitialCount)
    {
      ClothEntity_cl* pEntity = GetClothEntity();
      if (pEntity == null) return;

      pEntity->SetPhysicsTicks(iTicks);
      pEntity->SetGravity(fGravity);
      pEntity->SetSimulateWhenVisible(bWhenVisible);
      pEntity->SetInitialTickCount(iInitialCount);
    }

    public unsafe void RunInitialPhysicsTicks()
    {
      ClothEntity_cl* pEntity = GetClothEntity();
      if (pEntity != null)
        pEntity->RunInitialPhysicsTicks();
    }

    public unsafe void SetCastShadows([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
      if (GetClothEntity() != null)
        ((VisBaseEntity_cl*)GetClothEntity())->SetCastShadows(bStatus ? 1 : 0);
    }

    public void SetVisibleBitmask(uint iMask)
    {
      m_iVisibleBitmask = iMask;
      UpdateVisibleBitmask();
    }

    public unsafe void SetLightInfluenceBitmask(uint iMask)
    {
      if (GetClothEntity() != null)
        ((VisBaseEntity_cl*)GetClothEntity())->SetLightInfluenceBitmask(iMask);
    }

    public unsafe ClothEntity_cl* GetClothEntity()
    {
      // Valid only between construction and DisposeObject; afterwards the wrapper is null.
      Debug.Assert(m_pEntityWP != null);
      return (ClothEntity_cl*)m_pEntityWP->GetPtr();
    }

    public unsafe void UpdateVisibleBitmask()
    {
      // A hidden cloth gets mask 0. m_iVisibleBitmask is kept, so SetVisible(true) restores it.
      if (GetClothEntity() != null)
        ManagedModule.Vision_VisBaseEntity_cl_SetVisibleBitmask(GetClothEntity(), m_bVisible ? m_iVisibleBitmask : 0);
    }

    // Get the cloth mesh (can be null)
    public unsafe VClothMesh* GetClothMesh()
    {
      ClothEntity_cl* pEntity = GetClothEntity();
      return pEntity == null ? null : pEntity->GetClothMesh();
    }
  }
}
