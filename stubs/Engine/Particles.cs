// Stand-in for the Vision engine's particle effects, particle constraints and affectors.
// Not the engine: no particle is simulated; effect files are registered by name with their layer count, effect
// instances are created from them; plain native structs whose setters store what they are given, and the
// constraint lists that effects hold.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public enum VIS_CONSTRAINT_REFLECT_BEHAVIOR_e
{
  CONSTRAINT_REFLECT_NOTHING = 0,
  CONSTRAINT_REFLECT_BOUNCE = 1,
  CONSTRAINT_REFLECT_GLIDE = 2,
  CONSTRAINT_REFLECT_DESTROY = 3,
}

/// <summary>A particle effect file resource (.xml effect description).</summary>
public unsafe struct VisParticleEffectFile_cl
{
  public VManagedResource m_Base;
  public int m_iLayerCount;

  /// <summary>Creates an instance of this effect, with one particle group a layer.</summary>
  public VisParticleEffect_cl* CreateParticleEffectInstance(hkvVec3 vPos, hkvVec3 vOri, uint iRandomSeed)
  {
    VisParticleEffect_cl* pFX = VisionEngine.New<VisParticleEffect_cl>();
    fixed (VisParticleEffectFile_cl* self = &this)
      pFX->m_pSourceFX = self;
    pFX->m_Object3D.m_vPosition = vPos;
    pFX->m_Object3D.m_vOrientation = vOri;
    pFX->m_iRandomBaseSeed = iRandomSeed;
    pFX->m_fScaling = 1.0f;
    pFX->m_bRemoveWhenFinished = true;
    pFX->m_iGroupCount = m_iLayerCount;
    pFX->m_pGroups = VisionEngine.NewArray<ParticleGroupBase_cl>(m_iLayerCount);
    for (int i = 0; i < m_iLayerCount; i++)
      pFX->m_pGroups[i].m_iLayerIndex = i;
    return pFX;
  }
}

public static unsafe partial class VisionEngine
{
  /// <summary>Registers an effect file with its layer count in the resource manager.</summary>
  public static VisParticleEffectFile_cl* RegisterEffectFile(string filename, int layerCount)
  {
    VisParticleEffectFile_cl* pFX = New<VisParticleEffectFile_cl>();
    pFX->m_Base.m_szFilename = NewString(filename);
    pFX->m_iLayerCount = layerCount;
    RegisterResource(filename, pFX);
    return pFX;
  }
}

/// <summary>One layer (particle group) of an effect instance.</summary>
public struct ParticleGroupBase_cl
{
  public int m_iLayerIndex;
  public bool m_bEvaluateBrightnessNextFrame;
}

/// <summary>The renderer's interface for drawing helpers (opaque here).</summary>
public struct IVRenderInterface
{
}

/// <summary>A constraint or affector that acts on particles (and cloth).</summary>
[StructLayout(LayoutKind.Sequential)]
public struct VisParticleConstraint_cl
{
  public VisObject3D_cl m_Object3D;
  public int m_iAffectedLayerBitmask;
  public VIS_CONSTRAINT_REFLECT_BEHAVIOR_e m_eReflectBehavior;
  public float m_fPersistance;
  public float m_fReflectionNoise;

  public void SetReflection(VIS_CONSTRAINT_REFLECT_BEHAVIOR_e eMode, float fPersistance) { m_eReflectBehavior = eMode; m_fPersistance = fPersistance; }
  public void SetReflectionNoise(float fNoise) { m_fReflectionNoise = fNoise; }
}

public struct VisParticleConstraintGroundPlane_cl { public VisParticleConstraint_cl m_Base; }

public struct VisParticleConstraintPlane_cl
{
  public VisParticleConstraint_cl m_Base;
  public bool m_bInfinite;
  public hkvVec3 m_vExtent;
  public void SetExtent(bool bInfinite, float x, float y, float z) { m_bInfinite = bInfinite; m_vExtent = new hkvVec3(x, y, z); }
}

public struct VisParticleConstraintSphere_cl
{
  public VisParticleConstraint_cl m_Base;
  public float m_fRadius;
  public bool m_bInside;
  public void SetRadius(float f) { m_fRadius = f; }
  public void SetInside(bool b) { m_bInside = b; }
}

/// <summary>Axis constraints: infinite cylinders, spheres around their axis (radius, inside).</summary>
public struct VisParticleConstraintXAxis_cl { public VisParticleConstraintSphere_cl m_Base; }
public struct VisParticleConstraintYAxis_cl { public VisParticleConstraintSphere_cl m_Base; }
public struct VisParticleConstraintZAxis_cl { public VisParticleConstraintSphere_cl m_Base; }

public struct VisParticleConstraintPoint_cl
{
  public VisParticleConstraint_cl m_Base;
  public float m_fRadius;
  public void SetRadius(float f) { m_fRadius = f; }
}

public struct VisParticleConstraintAABox_cl
{
  public VisParticleConstraint_cl m_Base;
  public bool m_bInside;
  public void SetInside(bool b) { m_bInside = b; }
}

public struct VisParticleConstraintTerrain_cl { public VisParticleConstraint_cl m_Base; }
public struct VisParticleConstraintCamBox_cl { public VisParticleConstraint_cl m_Base; }

public struct VisParticleAffectorFan_cl
{
  public VisParticleConstraint_cl m_Base;
  public float m_fIntensity, m_fConeAngle, m_fRandomness;
  public void SetIntensity(float f) { m_fIntensity = f; }
  public void SetConeAngle(float f) { m_fConeAngle = f; }
  public void SetRandomness(float f) { m_fRandomness = f; }
}

public struct VisParticleAffectorCyclone_cl
{
  public VisParticleConstraint_cl m_Base;
  public float m_fIntensity, m_fRadius, m_fLength;
  public void SetIntensity(float f) { m_fIntensity = f; }
  public void SetRadius(float f) { m_fRadius = f; }
  public void SetLength(float f) { m_fLength = f; }
}

public struct VisParticleAffectorGravityPoint_cl
{
  public VisParticleConstraint_cl m_Base;
  public float m_fIntensity, m_fRadius;
  public void SetIntensity(float f) { m_fIntensity = f; }
  public void SetRadius(float f) { m_fRadius = f; }
}

/// <summary>An instance of a particle effect in the scene.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VisParticleEffect_cl
{
  public VisObject3D_cl m_Object3D;
  public VisParticleEffectFile_cl* m_pSourceFX;
  public int m_iGroupCount;
  public ParticleGroupBase_cl* m_pGroups;
  public float m_fScaling;
  public uint m_iLightInfluenceBitmask;
  public uint m_iRandomBaseSeed;
  public bool m_bPaused;
  public bool m_bHalted;
  public bool m_bApplyTimeOfDayLight;
  public bool m_bRemoveWhenFinished;
  public bool m_bLifeTimeOver;
  public VisBaseEntity_cl* m_pMeshEmitterEntity;
  public int m_iRespawnCount;
  public int m_iRestartCount;
  public int m_iHandleCount;

  /// <summary>The constraints that act on this effect.</summary>
  public List<IntPtr> Constraints
  {
    get { fixed (VisParticleEffect_cl* self = &this) return VisionEngine.GetData<List<IntPtr>>(self); }
  }

  public int GetParticleGroupCount() { return m_iGroupCount; }
  public ParticleGroupBase_cl* GetParticleGroup(int i) { return m_pGroups + i; }
  public void SetScaling(float f) { m_fScaling = f; }
  public void SetVisibleBitmask(uint iMask) { m_Object3D.SetVisibleBitmask(iMask); }
  public void SetLightInfluenceBitmask(uint iMask) { m_iLightInfluenceBitmask = iMask; }
  public void SetRandomBaseSeed(uint iSeed) { m_iRandomBaseSeed = iSeed; }
  public void SetPause(bool b) { m_bPaused = b; }
  public void SetHalted(bool b) { m_bHalted = b; }
  public bool IsHalted() { return m_bHalted; }
  public void SetApplyTimeOfDayLight(bool b) { m_bApplyTimeOfDayLight = b; }
  public bool GetApplyTimeOfDayLight() { return m_bApplyTimeOfDayLight; }
  public void SetRemoveWhenFinished(bool b) { m_bRemoveWhenFinished = b; }
  public bool IsLifeTimeOver() { return m_bLifeTimeOver; }
  public void SetMeshEmitterEntity(VisBaseEntity_cl* pEntity) { m_pMeshEmitterEntity = pEntity; }
  /// <summary>
  /// Only counts the call and clears the lifetime-over flag; bUseOldPos is ignored. No particles
  /// exist here, unlike the engine, where this call respawns the effect's particles.
  /// </summary>
  public void RespawnAllParticles(bool bUseOldPos) { m_iRespawnCount++; m_bLifeTimeOver = false; }
  public void HandleAllParticles() { m_iHandleCount++; }
  /// <summary>
  /// Only counts the call and clears the lifetime-over flag. Nothing is simulated here, whereas the
  /// engine's restart starts the effect over.
  /// </summary>
  public void Restart() { m_iRestartCount++; m_bLifeTimeOver = false; }

  public void AddConstraint(VisParticleConstraint_cl* pConstraint, bool bCloneConstraint)
  {
    if (pConstraint != null)
      Constraints.Add((IntPtr)pConstraint);
  }

  public void RemoveConstraint(VisParticleConstraint_cl* pConstraint) { Constraints.Remove((IntPtr)pConstraint); }
  public void RemoveAllConstraints() { Constraints.Clear(); }
}
