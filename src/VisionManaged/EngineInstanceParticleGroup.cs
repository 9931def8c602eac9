/*
 * Editor wrappers for native particle effects and particle constraints.
 * EngineInstanceParticleGroup creates an effect instance from an effect file and holds a reference
 * to it until disposal. If the file does not load, there is no native object and most calls become
 * no-ops. While the effect is halted, changes to scale, orientation or constraints respawn the
 * particles at once so the result shows without simulation time. BeginUpdateParams and
 * EndUpdateParams bracket batches of parameter changes so the costly respawn runs once at the end.
 * The preview type and layer are static and shared by all instances. EngineInstanceConstraint
 * creates one native constraint or affector chosen from a table by ConstraintType_e; its
 * type-specific setters act only for the types listed in each.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ManagedFramework;
using CSharpFramework;
using CSharpFramework.Shapes;
using CSharpFramework.View;
using CSharpFramework.Actions;
using CSharpFramework.Scene;
using CSharpFramework.Math;

#pragma warning disable 1591

namespace VisionManaged
{
  /// <summary>
  /// Selects which preview RenderShape draws for selected effects; None draws nothing.
  /// </summary>
  public enum ParticlePreviewType_e
  {
    None = 0,
    LayerProperties = 1,
    ParticleProperties = 2,
    EmitterProperties = 3,
    VisibilityProperties = 4,
    PhysicsProperties = 5,
  }

  public class EngineInstanceParticleGroup : IEngineInstanceObject3D
  {
    /// <summary>
    /// Static, so changing the preview mode affects every particle group at once.
    /// </summary>
    static ParticlePreviewType_e g_CurrentPreviewType = ParticlePreviewType_e.None; 
    static int g_CurrentPreviewLayer = 0;
    unsafe VisParticleEffectFile_cl *m_pFXFile;
    unsafe VisParticleEffect_cl* m_pGroup;
    unsafe VisBaseEntity_cl* m_pMeshEmitterEntity;
    float m_fYaw, m_fPitch, m_fRoll;
    float m_fPosX, m_fPosY, m_fPosZ;
    /// <summary>
    /// Nesting depth of BeginUpdateParams calls; RespawnAllParticles does nothing while it is above
    /// 0.
    /// </summary>
    int m_iUpdateLockCtr;
    uint m_iVisibleBitmask;
    bool m_bVisible;
    bool m_bRemoveWhenFinished = true;
    /// <summary>
    /// Kept even without a native effect so it applies to the effect created in the constructor.
    /// </summary>
    uint m_uiRandomBaseSeed = 0;

    /// <summary>
    /// Starts visible in every view (all mask bits set), at the origin with no rotation.
    /// </summary>
    public EngineInstanceParticleGroup()
    {
      bool success=false;
      try
      {
        m_iUpdateLockCtr = 0;
        m_fRoll = m_fPitch = m_fYaw = 0.0f;
        m_fPosX = m_fPosY = m_fPosZ = 0.0f;
        unsafe
        {
          m_pGroup = null;
          m_pFXFile = null;
          m_pMeshEmitterEntity = null;
        }
        m_iVisibleBitmask = 0xffffffff;
        m_bVisible = true;
        success = true;
      }
      finally
      {
        if (!success)
          Dispose(true);
      }
    }

    /// <summary>
    /// Runs after the default constructor, so the effect is created at the origin with zero
    /// rotation and seed 0. If the file is not found, m_pGroup stays null and UpdateVisibleStatus
    /// is not reached.
    /// </summary>
    public EngineInstanceParticleGroup(string effectFile) : this()
    {
      unsafe
      {
        m_pFXFile = VisionEngine.FindResource<VisParticleEffectFile_cl>(effectFile);
        if (m_pFXFile == null)
          return;
        m_pGroup = m_pFXFile->CreateParticleEffectInstance(new hkvVec3(m_fPosX, m_fPosY, m_fPosZ), new hkvVec3(m_fYaw, m_fPitch, m_fRoll), m_uiRandomBaseSeed);
        // The reference taken here keeps the native effect alive until DisposeObject releases it.
        m_pGroup->m_Object3D.m_Base.m_Base.AddRef();
      }
      UpdateVisibleStatus();
    }

    public override void DisposeObject()
    {
      unsafe
      {
        // Balances the AddRef from the constructor; clearing the pointers makes a second call do
        // nothing.
        if (m_pGroup != null)
          m_pGroup->m_Object3D.m_Base.m_Base.Release();
        m_pGroup = null;
        m_pFXFile = null;
      }
    }

    public unsafe override bool OnExport(SceneExportInfo info)
    {
      // An instance whose effect failed to load exports nothing but still reports success.
      if (m_pGroup != null)
        ((VArchive*)info.NativeShapeArchivePtr.ToPointer())->WriteObject((VTypedObject*)m_pGroup);
      return true;
    }

    public override void SetVisible([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
      m_bVisible = bStatus;
      UpdateVisibleStatus();
    }
    public override void SetScaling(float x, float y, float z)
    {
      unsafe
      {
        if (m_pGroup == null)
          return;
        // The native effect takes a single scale, so the three axes are averaged: (1,2,3) gives 2.
        m_pGroup->SetScaling((x + y + z) / 3.0f);
        if (IsHalted())
        {
          m_pGroup->RespawnAllParticles(true);
          m_pGroup->HandleAllParticles();
        }
      }
    }

    public unsafe override void* GetObject3D()
    {
      return m_pGroup;
    }

    /// <summary>
    /// The angles are stored even without a native effect; the base orientation is set only when
    /// one exists.
    /// </summary>
    public override void SetOrientation(float yaw, float pitch, float roll)
    {
      m_fYaw = yaw;
      m_fPitch = pitch;
      m_fRoll = roll;
      unsafe
      {
        if (m_pGroup == null) return;
        base.SetOrientation(yaw, pitch, roll);
        if (IsHalted())
        {
          m_pGroup->RespawnAllParticles(true);
          m_pGroup->HandleAllParticles();
        }
      }
    }

    public void SetVisibleBitmask(uint iMask)
    {
      m_iVisibleBitmask = iMask;
      UpdateVisibleStatus();
    }

    public unsafe void UpdateVisibleStatus()
    {
      if (m_pGroup == null)
        return;
      uint iMask = m_bVisible ? m_iVisibleBitmask : 0;
      m_pGroup->SetVisibleBitmask(iMask);
    }

    public unsafe void RenderShape(VisionViewBase view, ShapeRenderMode mode)
    {
      if (m_pGroup == null)
        return;
      // Previews are drawn only for the selected-shape pass.
      if (mode != ShapeRenderMode.Selected)
        return;
      IVRenderInterface* pRI = (IVRenderInterface*)((VisionView)view).GetRenderInterface();

      for (int i=0;i<m_pGroup->GetParticleGroupCount();i++)
      {
        ParticleGroupBase_cl *pGroup = m_pGroup->GetParticleGroup(i);
        if (pGroup == null)
          continue;

        // Dispatch uses the static preview type, so all selected effects show the same kind of
        // preview; None matches no case and draws nothing.
        switch (g_CurrentPreviewType)
        {
        case ParticlePreviewType_e.LayerProperties:
          RenderPreview_LayerProperties(i, view, pRI, pGroup);
          break;
        case ParticlePreviewType_e.ParticleProperties:
          RenderPreview_ParticleProperties(i, view, pRI, pGroup);
          break;
        case ParticlePreviewType_e.EmitterProperties:
          RenderPreview_EmitterProperties(i, view, pRI, pGroup);
          break;
        case ParticlePreviewType_e.VisibilityProperties:
          RenderPreview_VisibilityProperties(i, view, pRI, pGroup);
          break;
        case ParticlePreviewType_e.PhysicsProperties:
          RenderPreview_PhysicsProperties(i, view, pRI, pGroup);
          break;
        }
      }
    }

    public unsafe void RespawnAllParticles()
    {
      // Skipped while inside BeginUpdateParams/EndUpdateParams; EndUpdateParams calls this when
      // the outermost batch closes.
      if (m_pGroup != null && m_iUpdateLockCtr == 0)
      {
        m_pGroup->RespawnAllParticles(true);
        m_pGroup->HandleAllParticles();
        ((VisObject3D_cl*)m_pGroup)->UpdateBinding();
        UpdateParticleColors();
      }
    }

    /// <summary>
    /// Calls nest. Begin, Begin, End leaves the counter at 1 with no respawn; the final End brings
    /// it to 0 and respawns once. Each End must match a Begin, or the counter goes below 0 and
    /// respawns stay skipped until it returns to 0.
    /// </summary>
    public void BeginUpdateParams()
    {
      ++m_iUpdateLockCtr;
    }

    public void EndUpdateParams()
    {
      --m_iUpdateLockCtr;
      if (m_iUpdateLockCtr==0)
        RespawnAllParticles();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsLifeTimeOver()
    {
      return m_pGroup != null && m_pGroup->IsLifeTimeOver();
    }

    public unsafe void SetPaused([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
      if (m_pGroup != null) m_pGroup->SetPause(bStatus);
    }

    public unsafe void SetHalted([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
      if (m_pGroup == null) return;
      m_pGroup->SetHalted(bStatus);
    }

    public unsafe void SetRemoveWhenFinished([MarshalAs(UnmanagedType.U1)] bool value)
    {
      if (m_pGroup == null) return;
      // Without a native effect the value is not stored at all. OnLinksChanged pushes the stored
      // value to the effect.
      m_bRemoveWhenFinished = value;
      OnLinksChanged();
    }

    public unsafe void Restart()
    {
      if (m_pGroup == null) return;
      m_pGroup->Restart();
    }

    public unsafe void SetApplyTimeOfDayLight([MarshalAs(UnmanagedType.U1)] bool bApply)
    {
      if (m_pGroup == null) return;
      m_pGroup->SetApplyTimeOfDayLight(bApply);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool GetApplyTimeOfDayLight()
    {
      return m_pGroup != null ? m_pGroup->GetApplyTimeOfDayLight() : false;
    }

    public unsafe void SetRandomBaseSeed(uint uiBaseSeed)
    {
      // Stored before the null check so it is kept even without an effect. Restart makes a running
      // effect use the new seed.
      m_uiRandomBaseSeed = uiBaseSeed;
      if (m_pGroup != null)
      {
        m_pGroup->SetRandomBaseSeed(uiBaseSeed);
        m_pGroup->Restart();
      }
    }

    public unsafe void SetMeshEmitterEntity(EngineInstanceEntity entityInst)
    {
      if (m_pGroup == null) return;
      VisBaseEntity_cl* pEntity = null;
      if (entityInst != null)
        pEntity = entityInst.GetEntity();
      m_pGroup->SetMeshEmitterEntity(pEntity);
      // Passing the same entity again only reapplies it to the native effect, without the resource
      // flag or a respawn.
      if (m_pMeshEmitterEntity != pEntity)  // either changed or first time
      {
        m_pMeshEmitterEntity = pEntity;

        if (pEntity != null && pEntity->GetMesh() != null)
          pEntity->GetMesh()->SetResourceFlag(1, true);

        // Particles are emitted from the entity's mesh, so existing ones are respawned from the
        // new source.
        m_pGroup->RespawnAllParticles(true);      // respawn required
      }
    }

    public unsafe void SetLightInfluenceBitmask(uint uiMask)
    {
      unsafe
      {
        if (m_pGroup != null)
          m_pGroup->SetLightInfluenceBitmask(uiMask);
      }
    }

    public unsafe void AddConstraint(EngineInstanceConstraint pConstraint)
    {
      if (m_pGroup == null) return;
      // Removing first lets this be called again for a constraint that is already attached.
      m_pGroup->RemoveConstraint(pConstraint.GetConstraint());
      m_pGroup->AddConstraint(pConstraint.GetConstraint(), false);
    }

    public unsafe void RemoveConstraint(EngineInstanceConstraint pConstraint)
    {
      if (m_pGroup == null) return;
      m_pGroup->RemoveConstraint(pConstraint.GetConstraint());
      // A halted effect would otherwise keep showing particles shaped by the removed constraint.
      if (IsHalted())
        m_pGroup->RespawnAllParticles(true);
    }

    public unsafe void RemoveAllConstraints()
    {
      if (m_pGroup == null) return;
      m_pGroup->RemoveAllConstraints();
      if (IsHalted())
        m_pGroup->RespawnAllParticles(true);
    }

    public unsafe void* GetParticleGroupPtr()
    {
      return m_pGroup;
    }

    public static void SetPreviewType(ParticlePreviewType_e mode)
    {
      g_CurrentPreviewType = mode;
    }

    public static void SetPreviewLayer(int layer)
    {
      g_CurrentPreviewLayer = layer;
    }

    protected unsafe void RenderPreview_LayerProperties(int iLayer, VisionViewBase view, IVRenderInterface* pRI, ParticleGroupBase_cl* pGroup)
    {
    }

    protected unsafe void RenderPreview_ParticleProperties(int iLayer, VisionViewBase view, IVRenderInterface* pRI, ParticleGroupBase_cl* pGroup)
    {
    }

    protected unsafe void RenderPreview_EmitterProperties(int iLayer, VisionViewBase view, IVRenderInterface* pRI, ParticleGroupBase_cl* pGroup)
    {
    }

    protected unsafe void RenderPreview_VisibilityProperties(int iLayer, VisionViewBase view, IVRenderInterface* pRI, ParticleGroupBase_cl* pGroup)
    {
    }

    protected unsafe void RenderPreview_PhysicsProperties(int iLayer, VisionViewBase view, IVRenderInterface* pRI, ParticleGroupBase_cl* pGroup)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsHalted()
    {
      return m_pGroup != null && m_pGroup->IsHalted();
    }

    public unsafe void OnLinksChanged()
    {
      if (m_pGroup != null)
        m_pGroup->SetRemoveWhenFinished(m_bRemoveWhenFinished);
    }

    /// <summary>
    /// Sets a per-layer flag so each layer's brightness is recomputed on the next frame, not at
    /// once.
    /// </summary>
    public unsafe void UpdateParticleColors()
    {
      if (m_pGroup == null) return;
      for (int i = 0; i < m_pGroup->GetParticleGroupCount(); i++)
        m_pGroup->GetParticleGroup(i)->m_bEvaluateBrightnessNextFrame = true;
    }
  }

  #region Particle Constraints

  public class EngineInstanceConstraint : IEngineInstanceObject3D
  {
    unsafe VisParticleConstraint_cl* m_pConstraint;
    ConstraintType_e m_eType;
    float m_fPosX, m_fPosY, m_fPosZ;
    float m_fYaw, m_fPitch, m_fRoll;
    float m_fBoxX, m_fBoxY, m_fBoxZ;
    bool m_bInfinite;

    public EngineInstanceConstraint()
    {
      bool success=false;
      try
      {
        unsafe
        {
          m_pConstraint = null;
        }
        m_bInfinite = true;
        m_fPosX = m_fPosY = m_fPosZ = 0.0f;
        m_fRoll = m_fPitch = m_fYaw = 0.0f;
        m_fBoxX = m_fBoxY = m_fBoxZ = 0.0f;
        success = true;
      }
      finally
      {
        if (!success)
          Dispose(true);
      }
    }

    /// <summary>
    /// Indexed by (int)ConstraintType_e, so the order must match that enum's values; Fan = 7 picks
    /// VisParticleAffectorFan_cl at position 7. The 13 entries cover values 0 to 12.
    /// </summary>
    static readonly System.Type[] g_NativeClasses = {
      typeof(VisParticleConstraintGroundPlane_cl), typeof(VisParticleConstraintPlane_cl), typeof(VisParticleConstraintSphere_cl),
      typeof(VisParticleConstraintXAxis_cl), typeof(VisParticleConstraintYAxis_cl), typeof(VisParticleConstraintZAxis_cl),
      typeof(VisParticleConstraintAABox_cl), typeof(VisParticleAffectorFan_cl), typeof(VisParticleAffectorCyclone_cl),
      typeof(VisParticleConstraintPoint_cl), typeof(VisParticleAffectorGravityPoint_cl), typeof(VisParticleConstraintTerrain_cl),
      typeof(VisParticleConstraintCamBox_cl) };

    public EngineInstanceConstraint(ConstraintType_e eType) : this()
    {
      m_eType = eType;
      unsafe
      {
        // The native class is created through the table, and a reference is taken that
        // DisposeObject releases.
        m_pConstraint = (VisParticleConstraint_cl*)VisionEngine.New(g_NativeClasses[(int)eType]);
        m_pConstraint->m_Object3D.m_Base.m_Base.AddRef();
      }
    }

    public override void DisposeObject()
    {
      unsafe
      {
        if (m_pConstraint != null)
          m_pConstraint->m_Object3D.m_Base.m_Base.Release();
        m_pConstraint = null;
      }
    }

    public unsafe override bool OnExport(SceneExportInfo info)
    {
      if (m_pConstraint != null)
        ((VArchive*)info.NativeShapeArchivePtr.ToPointer())->WriteObject((VTypedObject*)m_pConstraint);
      return true;
    }
      
    public override void SetVisible([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
    }
    public override void SetPosition(float x, float y, float z)
    {
      m_fPosX = x; m_fPosY = y; m_fPosZ = z;
      base.SetPosition(x, y, z);
    }

    public override void SetOrientation(float yaw, float pitch, float roll)
    {
      m_fYaw = yaw; m_fPitch = pitch; m_fRoll = roll;
      base.SetOrientation(yaw, pitch, roll);
    }

    public override void SetScaling(float x, float y, float z)
    {
    }

    public unsafe override void* GetObject3D()
    {
      return m_pConstraint;
    }

    /// <summary>
    /// A fixed cube 30 units from the origin on every axis, times the global unit scaling; with
    /// scaling 1 it spans -30 to 30.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool GetLocalBoundingBox(ref BoundingBox bbox)
    {
      float fMaxSize = 30.0f * EditorManager.Settings.GlobalUnitScaling;
      bbox.Set(-fMaxSize, -fMaxSize, -fMaxSize, fMaxSize, fMaxSize, fMaxSize);
      return true;
    }

    /// <summary>
    /// Cast directly to the native reflection enum, so these numbers have to equal the native ones.
    /// </summary>
    public enum ConstraintReflectionType_e
    { 
      Destroy = 3,
      Glide = 2,
      Bounce = 1,
      Nothing = 0
    };

    public void SetReflection(ConstraintReflectionType_e eMode, float fPersistance)
    {
      unsafe
      {
        if (m_pConstraint == null) return;
        m_pConstraint->SetReflection((VIS_CONSTRAINT_REFLECT_BEHAVIOR_e)eMode, fPersistance);
      }
    }

    public unsafe VisParticleConstraint_cl* GetConstraint()
    {
      return m_pConstraint;
    }

    /// <summary>
    /// Each setter checks the stored type and ignores types it does not list; here a Plane or Fan
    /// constraint is left unchanged.
    /// </summary>
    public void SetRadius(float fRadius)
    {
      unsafe
      {
        if (m_eType == ConstraintType_e.Sphere)
          ((VisParticleConstraintSphere_cl*)m_pConstraint)->SetRadius(fRadius);
        if (m_eType == ConstraintType_e.Point)
          ((VisParticleConstraintPoint_cl*)m_pConstraint)->SetRadius(fRadius);
        if (m_eType == ConstraintType_e.XAxis || m_eType == ConstraintType_e.YAxis || m_eType == ConstraintType_e.ZAxis)
          ((VisParticleConstraintSphere_cl*)m_pConstraint)->SetRadius(fRadius);
        if (m_eType == ConstraintType_e.Cyclone)
          ((VisParticleAffectorCyclone_cl*)m_pConstraint)->SetRadius(fRadius);
        if (m_eType == ConstraintType_e.GravityPoint)
          ((VisParticleAffectorGravityPoint_cl*)m_pConstraint)->SetRadius(fRadius);
      }
    }

    public void SetInside([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
      unsafe
      {
        if (m_eType == ConstraintType_e.Sphere )
          ((VisParticleConstraintSphere_cl*)m_pConstraint)->SetInside(bStatus);
        if (m_eType == ConstraintType_e.XAxis || m_eType == ConstraintType_e.YAxis || m_eType == ConstraintType_e.ZAxis)
          ((VisParticleConstraintSphere_cl*)m_pConstraint)->SetInside(bStatus);
        if (m_eType == ConstraintType_e.AABox)
          ((VisParticleConstraintAABox_cl*)m_pConstraint)->SetInside(bStatus);
      }
    }

    /// <summary>
    /// The flag is stored for any type but takes effect only on Plane constraints, together with
    /// the stored box extent.
    /// </summary>
    public void SetInfiniteExtent([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
      m_bInfinite = bStatus;
      unsafe
      {
        if (m_eType == ConstraintType_e.Plane)
          ((VisParticleConstraintPlane_cl*)m_pConstraint)->SetExtent(m_bInfinite, m_fBoxX, m_fBoxY, m_fBoxZ);
      }
    }

    public void SetIntensity(float fIntensity)
    {
      unsafe
      {
        if (m_eType == ConstraintType_e.Fan)
          ((VisParticleAffectorFan_cl*)m_pConstraint)->SetIntensity(fIntensity);
        if (m_eType == ConstraintType_e.Cyclone)
          ((VisParticleAffectorCyclone_cl*)m_pConstraint)->SetIntensity(fIntensity);
        if (m_eType == ConstraintType_e.GravityPoint)
          ((VisParticleAffectorGravityPoint_cl*)m_pConstraint)->SetIntensity(fIntensity);
      }
    }

    public void SetConeAngle(float fAngle)
    {
      unsafe
      {
        if (m_eType == ConstraintType_e.Fan)
          ((VisParticleAffectorFan_cl*)m_pConstraint)->SetConeAngle(fAngle);
      }
    }

    public void SetLength(float fLength)
    {
      unsafe
      {
        if (m_eType == ConstraintType_e.Cyclone)
          ((VisParticleAffectorCyclone_cl*)m_pConstraint)->SetLength(fLength);
      }
    }

    public void SetRandomness(float fVariation)
    {
      unsafe
      {
        if (m_eType == ConstraintType_e.Fan)
          ((VisParticleAffectorFan_cl*)m_pConstraint)->SetRandomness(fVariation);
      }
    }

    /// <summary>
    /// The unsigned mask is reinterpreted as an int, so all 32 bits are kept.
    /// </summary>
    public void SetAffectBitmask(uint iMask)
    {
      unsafe
      {
        if (m_pConstraint != null)
          m_pConstraint->m_iAffectedLayerBitmask = (int)iMask;
      }
    }

    public void SetReflectionNoise(float fNoise)
    {
      unsafe
      {
        m_pConstraint->SetReflectionNoise(fNoise);
      }
    }

    public ConstraintType_e GetConstraintType() { return m_eType; }

    public enum ConstraintType_e
    {
      GroundPlane = 0,
      Plane = 1,
      Sphere = 2,
      XAxis = 3,
      YAxis = 4,
      ZAxis = 5,
      AABox = 6,
      Fan = 7,
      Cyclone = 8,
      Point = 9,
      GravityPoint = 10,
      Terrain = 11,
      CameraBox = 12,
    };
  }
  #endregion
}
