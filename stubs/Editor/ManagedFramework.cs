// Stand-in for the level editor's managed engine framework (namespace ManagedFramework): the base class of
// engine instances that wrap a native 3D object, the conversion helpers and the engine view. Not the editor's
// code; only what the plug-in uses. The base class's position and orientation act on the native object that
// GetObject3D() returns.
using System;
using System.Collections.Generic;
using CSharpFramework;
using CSharpFramework.Math;
using CSharpFramework.Scene;

namespace ManagedFramework
{
  public abstract unsafe class IEngineInstanceObject3D : IEngineShapeInstance
  {
    /// <summary>The native 3D object (a VisObject3D_cl or a struct that starts with one), or null.</summary>
    public virtual void* GetObject3D() { return null; }

    public override IntPtr GetNativeObject() { return new IntPtr(GetObject3D()); }

    public override void SetPosition(float x, float y, float z)
    {
      VisObject3D_cl* pObj = (VisObject3D_cl*)GetObject3D();
      if (pObj != null)
        pObj->SetPosition(x, y, z);
    }

    public override void SetOrientation(float yaw, float pitch, float roll)
    {
      VisObject3D_cl* pObj = (VisObject3D_cl*)GetObject3D();
      if (pObj != null)
        pObj->SetOrientation(yaw, pitch, roll);
    }

    public override bool GetPosition(ref Vector3F enginePosition)
    {
      VisObject3D_cl* pObj = (VisObject3D_cl*)GetObject3D();
      if (pObj == null)
        return false;
      enginePosition = new Vector3F(pObj->m_vPosition.x, pObj->m_vPosition.y, pObj->m_vPosition.z);
      return true;
    }

    public override bool GetOrientation(ref Vector3F engineOrientation)
    {
      VisObject3D_cl* pObj = (VisObject3D_cl*)GetObject3D();
      if (pObj == null)
        return false;
      engineOrientation = new Vector3F(pObj->m_vOrientation.x, pObj->m_vOrientation.y, pObj->m_vOrientation.z);
      return true;
    }

    public override void SetUniqueID(ulong iID)
    {
      VisObject3D_cl* pObj = (VisObject3D_cl*)GetObject3D();
      if (pObj != null)
        pObj->m_Base.SetUniqueID((long)iID);
    }
  }

  /// <summary>The engine view: it hands out the renderer's interface for drawing helpers.</summary>
  public unsafe class VisionView : VisionViewBase
  {
    private IVRenderInterface* _renderInterface;

    public void* GetRenderInterface()
    {
      if (_renderInterface == null)
        _renderInterface = VisionEngine.New<IVRenderInterface>();
      return _renderInterface;
    }
  }

  public static unsafe class ConversionUtils
  {
    private static readonly Dictionary<string, IntPtr> s_effects = new Dictionary<string, IntPtr>(StringComparer.OrdinalIgnoreCase);

    public static string VStringToString(sbyte* szText)
    {
      return szText == null ? null : new string(szText);
    }

    /// <summary>The compiled effect for the config: the shared one, created if missing and allowed, or a new
    /// unique one when forced.</summary>
    public static void* GetShaderEffect(ShaderEffectConfig fxConfig, bool bCreateIfMissing, bool bForceUnique)
    {
      if (fxConfig == null || string.IsNullOrEmpty(fxConfig.EffectName))
        return null;
      string key = fxConfig.EffectLib + "|" + fxConfig.EffectName;
      IntPtr shared;
      if (!bForceUnique && s_effects.TryGetValue(key, out shared))
        return (void*)shared;
      if (!bCreateIfMissing)
        return null;
      VCompiledEffect* pFX = VisionEngine.New<VCompiledEffect>();
      pFX->m_szEffectLib = VisionEngine.NewString(fxConfig.EffectLib);
      pFX->m_szEffectName = VisionEngine.NewString(fxConfig.EffectName);
      if (!bForceUnique)
        s_effects[key] = (IntPtr)pFX;
      return pFX;
    }

    /// <summary>Traces a ray against a box in the shape's local frame; a hit nearer than the result's updates
    /// its distance.</summary>
    public static bool TraceOrientedBoundingBox(BoundingBox localBox, Vector3F position, Matrix3F rotation, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result)
    {
      Vector3F start = rotation.TransformTransposed(rayStart - position);
      Vector3F dir = rotation.TransformTransposed(rayEnd - rayStart);
      float tMin = 0f, tMax = 1f;
      float[] s = { start.X, start.Y, start.Z }, d = { dir.X, dir.Y, dir.Z };
      float[] lo = { localBox.vMin_X, localBox.vMin_Y, localBox.vMin_Z }, hi = { localBox.vMax_X, localBox.vMax_Y, localBox.vMax_Z };
      for (int i = 0; i < 3; i++)
      {
        if (d[i] == 0f)
        {
          if (s[i] < lo[i] || s[i] > hi[i])
            return false;
          continue;
        }
        float t1 = (lo[i] - s[i]) / d[i], t2 = (hi[i] - s[i]) / d[i];
        tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
        tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
        if (tMin > tMax)
          return false;
      }
      float fDistance = tMin * (float)System.Math.Sqrt(dir.X * dir.X + dir.Y * dir.Y + dir.Z * dir.Z);
      if (fDistance >= result.fHitDistance)
        return false;
      result.fHitDistance = fDistance;
      return true;
    }
  }
}
