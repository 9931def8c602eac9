// Stand-in for the Vision engine's lightmap and light grid functions that the plug-in's LightmapManager calls.
// Not the engine: no texture is uploaded; the functions act on the stand-in's page and light grid records.
using System;

public enum VIS_CFG_LightingMode
{
  PFL = 0,
  Lightmapping = 1,
}

public static unsafe partial class Vision
{
  public static void LightmapPage_UpdateTexture(LightmapPageTweakInfo* pPage, byte* pUploadBuffer) { pPage->m_iUploadCount++; }
  public static void LightmapPage_Save(LightmapPageTweakInfo* pPage, byte* pUploadBuffer) { pPage->m_iSaveCount++; }
  public static void LightmapPage_DeleteArray(LightmapPageTweakInfo* p) { VisionEngine.Delete(p); }
  public static void LightGrid_Delete(LightGridTweakInfo* p) { VisionEngine.Delete(p); }
}
