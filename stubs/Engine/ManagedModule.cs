// Stand-in for the Vision engine functions that the plug-in's ManagedModule calls as ManagedModule.Vision_* (the
// plug-in's engine plug-in object, lights, mobile water, surfaces, serialization). Not the engine: each function
// acts on the stand-in's native structs; the other names of one operation forward to its one body.
using System;
using System.Collections.Generic;

/// <summary>The engine's record of a loaded engine plug-in.</summary>
public unsafe struct IVisPlugin_cl
{
  public sbyte* m_szPluginName;
  public bool m_bInitialized;
}

public static unsafe partial class VisionEngine
{
  private static readonly List<IntPtr> s_plugins = new List<IntPtr>();

  /// <summary>The engine plug-ins that are registered and initialised.</summary>
  public static IList<IntPtr> LoadedPlugins { get { return s_plugins.AsReadOnly(); } }

  public static void InitPlugin(IVisPlugin_cl* pPlugin)
  {
    if (!s_plugins.Contains((IntPtr)pPlugin))
      s_plugins.Add((IntPtr)pPlugin);
    pPlugin->m_bInitialized = true;
  }

  public static void DeInitPlugin(IVisPlugin_cl* pPlugin)
  {
    pPlugin->m_bInitialized = false;
    s_plugins.Remove((IntPtr)pPlugin);
  }
}

namespace VisionManaged
{
  public unsafe partial class ManagedModule
  {
    private static IVisPlugin_cl* s_pVisionEnginePlugin;

    /// <summary>This plug-in's engine plug-in object, created on first use.</summary>
    public static IVisPlugin_cl* GetEnginePlugin_VisionEnginePlugin()
    {
      if (s_pVisionEnginePlugin == null)
      {
        s_pVisionEnginePlugin = VisionEngine.New<IVisPlugin_cl>();
        s_pVisionEnginePlugin->m_szPluginName = VisionEngine.NewString("VisionEnginePlugin");
      }
      return s_pVisionEnginePlugin;
    }

    public static void Vision_EnginePlugin_InitMethod(IVisPlugin_cl* pPlugin) { VisionEngine.InitPlugin(pPlugin); }
    public static void Vision_EnginePlugin_DeInitMethod(IVisPlugin_cl* pPlugin) { VisionEngine.DeInitPlugin(pPlugin); }

    public static void Vision_SerializeAsVisBaseEntity(VArchive* pArchive, VTypedObject* pObj) { pArchive->WriteObject(pObj); }

    public static void Vision_VisBaseEntity_cl_SetVisibleBitmask(void* pEntity, uint iMask) { ((VisObject3D_cl*)pEntity)->SetVisibleBitmask(iMask); }

    public static void Vision_VisLightSource_cl_SetRadius(VisLightSource_cl* p, float f) { p->m_fRadius = f; }
    public static void Vision_VisLightSource_cl_SetMultiplier(VisLightSource_cl* p, float f) { p->m_fMultiplier = f; }
    public static void Vision_VisLightSource_cl_SetFadeRange(VisLightSource_cl* p, float fStart, float fEnd) { p->m_fFadeStart = fStart; p->m_fFadeEnd = fEnd; }
    public static void Vision_VisLightSource_cl_SetInfluenceBitmasks(VisLightSource_cl* p, uint iWorld, uint iObject) { p->m_iWorldInfluenceMask = iWorld; p->m_iObjectInfluenceMask = iObject; }
    public static void Vision_VisLightSource_cl_SetUseSpecular(VisLightSource_cl* p, bool b) { p->m_bUseSpecular = b; }
    public static void Vision_VisLightSource_cl_SetStatic(VisLightSource_cl* p, bool b) { p->m_bStatic = b; }
    public static int Vision_VisLightSource_cl_IsTriggered(VisLightSource_cl* p) { return p->m_bTriggered ? 1 : 0; }
    public static void Vision_VisLightSource_cl_ToggleTriggeredLink(VisLightSource_cl* p) { p->m_bTriggered = !p->m_bTriggered; }
    public static bool Vision_VisLightSource_cl_TriggeredBy(VisLightSource_cl* p) { return Vision_VisLightSource_cl_IsTriggered(p) != 0; }
    public static void Vision_VisLightSource_cl_ResetStaticGeometryInstanceList(VisLightSource_cl* p) { p->m_iStaticGeometryInstanceCount = 0; }

    public static void Vision_VMobileWater_SetGridCellSize(VMobileWater* p, float x, float y) { p->m_fGridCellSizeX = x; p->m_fGridCellSizeY = y; }
    public static void Vision_VMobileWater_SetUseRadialGrid(VMobileWater* p, bool b) { p->m_bUseRadialGrid = b; }
    public static void Vision_VMobileWater_SetShaderEffect(VMobileWater* p, VCompiledEffect* pFX) { p->m_pShaderEffect = pFX; }
    public static void Vision_VMobileWater_SetUseStaticLighting(VMobileWater* p, bool b) { p->m_bUseStaticLighting = b; }
    /// <summary>
    /// Only counts the call in m_iStaticLightingUpdates. Nothing is relit here, whereas the
    /// engine's call recomputes the water's static lighting.
    /// </summary>
    public static void Vision_VMobileWater_UpdateStaticLighting(VMobileWater* p) { p->m_iStaticLightingUpdates++; }

    public static VTextureObject* Vision_VisSurfaceTextures_cl_GetDiffuseTexture(VisSurfaceTextures_cl* p) { return p->m_spDiffuseTexture; }
    public static int Vision_VisSurfaceTextures_cl_Getm_spAuxiliaryTextures(VisSurfaceTextures_cl* p) { return p->m_iAuxiliaryTextureCount; }
    public static VTextureObject* Vision_VisSurfaceTextures_cl_GetAuxiliaryTexture(VisSurfaceTextures_cl* p, int i) { return p->m_spAuxiliaryTextures[i]; }
  }
}
