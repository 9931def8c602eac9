// Stand-in for the Vision engine's light sources, sun glare, volumetric cones, projected wallmarks (projectors),
// post-processors (and the post-processor classes the engine has) and compiled shader effects. Not the engine:
// plain native structs whose setters store what they are given.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CSharpFramework.Scene;

/// <summary>An engine string (opaque here).</summary>
public unsafe struct VString
{
  public sbyte* m_pString;
}

/// <summary>A compiled shader effect: an effect of an effect library.</summary>
public unsafe struct VCompiledEffect
{
  public VTypedObject m_Base;
  public sbyte* m_szEffectLib;
  public sbyte* m_szEffectName;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct VisLightSource_cl
{
  public VisObject3D_cl m_Object3D;
  public float m_fRadius;
  public float m_fMultiplier;
  public float m_fFadeStart;
  public float m_fFadeEnd;
  public uint m_iWorldInfluenceMask;
  public uint m_iObjectInfluenceMask;
  public bool m_bUseSpecular;
  public bool m_bStatic;
  public bool m_bTriggered;
  public bool m_bAnimated;
  public bool m_bRemoveWhenAnimFinished;
  public float m_fAnimTime;
  public float m_fAnimPhase;
  public int m_iStaticGeometryInstanceCount;

  public void SetAnimation(bool bAnimated, float fTime, float fPhase, bool bRemoveWhenFinished)
  {
    m_bAnimated = bAnimated;
    m_fAnimTime = fTime;
    m_fAnimPhase = fPhase;
    m_bRemoveWhenAnimFinished = bRemoveWhenFinished;
  }
}

[StructLayout(LayoutKind.Sequential)]
public struct VSunGlare
{
  public VisObject3D_cl m_Object3D;
  public bool m_bUseTimeOfDay;
  public float m_fIntensity;
  public int m_iBlurPasses;

  public int VisibleBitmask
  {
    get { return (int)m_Object3D.m_iVisibleBitmask; }
    set { m_Object3D.SetVisibleBitmask((uint)value); }
  }
}

[StructLayout(LayoutKind.Sequential)]
public struct VolumetricCone_cl
{
  public VisObject3D_cl m_Object3D;
  public bool m_bVisible;
  public bool m_bRelevantForOcclusion;
  public float m_angleX;
  public float m_angleY;
  public float m_fConeSizeFactor;
  public float m_fDensity;
  public float m_fStartSize;
  public float m_fStartDistance;

  public void Set3DObjectFlag(int iFlag, int bStatus) { m_Object3D.Set3DObjectFlag(iFlag, bStatus); }

  public void SetStartDistance(float fDist, bool bUpdate)
  {
    m_fStartDistance = fDist;
    if (bUpdate)
      m_bRelevantForOcclusion = false;
  }
}

/// <summary>A projector: a texture projected onto the geometry in a cone.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VProjectedWallmark
{
  public VisObject3D_cl m_Object3D;
  public uint m_iInfluenceBitmask;
  public float m_fConeAngleX;
  public float m_fConeAngleY;
  public TransparencyType m_eTransparency;
  public float m_fLength;
  public float m_fFadeOutRange;
  public int m_bLightmapped;
  public int m_iGeometryTypeMask;
  public float m_fFarClipDistance;
  public VCompiledEffect* m_pCustomEffect;
}

/// <summary>A post-processor of one of the engine's post-processor classes: key, variables (by name) and active flag.</summary>
public unsafe struct VPostProcessingBaseComponent
{
  public VTypedObject m_Base;
  public sbyte* m_szClassName;
  public sbyte* m_szKey;
  public bool m_bActive;

  public Dictionary<string, string> Variables
  {
    get { fixed (VPostProcessingBaseComponent* self = &this) return VisionEngine.GetData<Dictionary<string, string>>(self); }
  }
}

public static unsafe partial class VisionEngine
{
  /// <summary>Whether the engine (its renderer) supports the sun glare.</summary>
  public static bool SunGlareSupported = true;

  /// <summary>The post-processor classes that the engine has, by class name.</summary>
  public static readonly HashSet<string> PostProcessorClasses = new HashSet<string>();

  /// <summary>A new post-processor of that class, or null when the engine has no such class.</summary>
  public static VPostProcessingBaseComponent* CreatePostProcessor(string className)
  {
    if (!PostProcessorClasses.Contains(className))
      return null;
    VPostProcessingBaseComponent* p = New<VPostProcessingBaseComponent>();
    p->m_szClassName = NewString(className);
    return p;
  }
}
