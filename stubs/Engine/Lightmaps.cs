// Stand-in for the Vision engine's loaded scene (its file name, lightmap pages and light grid) and the lightmap and
// light grid functions that the plug-in's LightmapManager calls. Not the engine: a texture's data is a plain byte
// block, an upload copies into it, and a saved file is recorded in SavedFiles; no file format is written.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public enum VIS_CFG_LightingMode
{
  PFL = 0,
  Lightmapping = 1,
}

/// <summary>The scene's light grid: a box divided into cells of one colour each (x varies fastest), and whether it
/// holds base light and radiosity.</summary>
public unsafe struct VLightGrid_cl
{
  public hkvAlignedBBox m_Box;
  public int m_iCellsX, m_iCellsY, m_iCellsZ;
  public uint* m_pColors;
  public bool m_bHasBase;
  public bool m_bHasRadiosity;

  /// <summary>The colour of the cell that holds the position (of the nearest cell for a position outside).</summary>
  public uint GetColorAtPosition(hkvVec3 vPos)
  {
    int x = Cell(vPos.x, m_Box.m_vMin.x, m_Box.m_vMax.x, m_iCellsX);
    int y = Cell(vPos.y, m_Box.m_vMin.y, m_Box.m_vMax.y, m_iCellsY);
    int z = Cell(vPos.z, m_Box.m_vMin.z, m_Box.m_vMax.z, m_iCellsZ);
    return m_pColors[(z * m_iCellsY + y) * m_iCellsX + x];
  }

  private static int Cell(float f, float fMin, float fMax, int iCount)
  {
    return Math.Max(0, Math.Min(iCount - 1, (int)Math.Floor((f - fMin) / (fMax - fMin) * iCount)));
  }
}

public static unsafe partial class VisionEngine
{
  /// <summary>The loaded scene (file name null: none), its lightmap pages (four channel textures each, zero where a
  /// page has no such channel), whether they hold base light and radiosity, and its light grid (null: none).</summary>
  public static sbyte* SceneFile;
  public static IntPtr[][] SceneLightmapPages = new IntPtr[0][];
  public static bool SceneLightmapBase, SceneLightmapRadiosity;
  public static VLightGrid_cl* LightGrid;

  /// <summary>Files written by the engine (file name -> bytes).</summary>
  public static readonly Dictionary<string, byte[]> SavedFiles = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

  /// <summary>Makes this the loaded scene (a null file name unloads it).</summary>
  public static void LoadScene(string file, IntPtr[][] pages, bool bBase, bool bRadiosity, VLightGrid_cl* pLightGrid)
  {
    Delete(SceneFile);
    SceneFile = NewString(file);
    SceneLightmapPages = pages;
    SceneLightmapBase = bBase;
    SceneLightmapRadiosity = bRadiosity;
    LightGrid = pLightGrid;
  }

  /// <summary>A texture loaded from that file with that data.</summary>
  public static VTextureObject* NewTexture(string file, byte[] data)
  {
    VTextureObject* pTex = New<VTextureObject>();
    pTex->m_Base.m_szFilename = NewString(file);
    pTex->m_iDataSize = data.Length;
    pTex->m_pData = NewArray<byte>(data.Length);
    Marshal.Copy(data, 0, (IntPtr)pTex->m_pData, data.Length);
    RegisterResource(file, pTex);
    return pTex;
  }
}

public static unsafe partial class Vision
{
  // A page's channel data lie in the upload buffer one after the other, from the page's offset.
  public static void LightmapPage_UpdateTexture(LightmapPageTweakInfo* pPage, byte* pUploadBuffer)
  {
    byte* pSrc = pUploadBuffer + pPage->m_iBufferOffset;
    for (int i = 0; i < 4; i++)
    {
      VTextureObject* pTex = (VTextureObject*)pPage->m_spChannelTextures[i];
      if (pTex == null)
        continue;
      Buffer.MemoryCopy(pSrc, pTex->m_pData, pTex->m_iDataSize, pTex->m_iDataSize);
      pSrc += pTex->m_iDataSize;
    }
  }

  public static void LightmapPage_Save(LightmapPageTweakInfo* pPage, byte* pUploadBuffer)
  {
    byte* pSrc = pUploadBuffer + pPage->m_iBufferOffset;
    for (int i = 0; i < 4; i++)
    {
      VTextureObject* pTex = (VTextureObject*)pPage->m_spChannelTextures[i];
      if (pTex == null)
        continue;
      byte[] data = new byte[pTex->m_iDataSize];
      Marshal.Copy((IntPtr)pSrc, data, 0, data.Length);
      VisionEngine.SavedFiles[new string(pTex->GetFilename())] = data;
      pSrc += data.Length;
    }
  }

  public static void LightmapPage_DeleteArray(LightmapPageTweakInfo* p) { VisionEngine.Delete(p); }
  public static void LightGrid_Delete(LightGridTweakInfo* p) { VisionEngine.Delete(p); }
}
