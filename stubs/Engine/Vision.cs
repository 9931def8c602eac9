// Stand-in for the Vision engine's exported functions that the plug-in calls as Vision.* (wallmarks, resources,
// serialization, lightmap pages and memory). Not the engine: each function acts on the stand-in's native structs;
// where the engine has one operation under several names, the other names forward to the one body.
using System;
using CSharpFramework.Scene;

public static unsafe partial class Vision
{
  public static void V_Serialize(VArchive* pArchive, VTypedObject* pObj) { pArchive->WriteObject(pObj); }

  public static void Engine_SetUniqueID(VisTypedEngineObject_cl* pObj, long iID) { pObj->SetUniqueID(iID); }

  public static void VManagedResource_Release(VManagedResource* pRes) { pRes->m_Base.Release(); }

  public static void FreeMemory(byte* p) { VisionEngine.Delete(p); }

  public static void Wallmarks_Show(VProjectedWallmark* p, uint iFlags) { p->m_Object3D.SetVisibleBitmask(iFlags); }
  public static void Wallmarks_SetPosition(VProjectedWallmark* p, float x, float y, float z) { p->m_Object3D.SetPosition(x, y, z); }
  public static void Wallmarks_SetOrientation(VProjectedWallmark* p, float yaw, float pitch, float roll) { p->m_Object3D.SetOrientation(yaw, pitch, roll); }
  public static void Wallmarks_SetInfluenceBitmask(VProjectedWallmark* p, uint iMask) { p->m_iInfluenceBitmask = iMask; }
  public static void Wallmarks_SetConeAngles(VProjectedWallmark* p, float fAngleX, float fAngleY) { p->m_fConeAngleX = fAngleX; p->m_fConeAngleY = fAngleY; }
  public static void Wallmarks_SetTransparencyType(VProjectedWallmark* p, TransparencyType eTransp) { p->m_eTransparency = eTransp; }
  public static void Wallmarks_SetLength(VProjectedWallmark* p, float fLen) { p->m_fLength = fLen; }
  public static void Wallmarks_SetFadeOutRange(VProjectedWallmark* p, float fRange) { p->m_fFadeOutRange = fRange; }
  public static void Wallmarks_EnableLightmapping(VProjectedWallmark* p, int bStatus) { p->m_bLightmapped = bStatus; }
  public static void Wallmarks_SetGeometryTypeMask(VProjectedWallmark* p, int iMask) { p->m_iGeometryTypeMask = iMask; }
  public static void Wallmarks_SetFarClipDistance(VProjectedWallmark* p, float fDist) { p->m_fFarClipDistance = fDist; }
  public static void Wallmarks_SetCustomEffect(VProjectedWallmark* p, VCompiledEffect* pFX) { p->m_pCustomEffect = pFX; }
}
