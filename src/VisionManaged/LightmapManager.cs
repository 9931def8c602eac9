/*
 * Keeps the loaded scene's lightmap and light-grid data in static fields shared by all callers.
 * LoadLightmapInfo copies every page's channel texture data into one native upload buffer, records
 * each page's offset into it, and points a small info struct at the engine's light grid.
 * GetSceneLightmapInfo loads lazily and reuses loaded data unless forced. UpdateLightmaps and
 * SaveAllLightmaps walk the pages against that shared buffer, so they rely on an earlier
 * successful load. ReleaseLightmapInfo frees the native memory and clears the validity flags,
 * while instances hold nothing and their Dispose frees none of the static data.
 */
using System;
using System.Security.Cryptography;
using CSharpFramework;
using CSharpFramework.Math;

public class LightmapManager : IDisposable
{
    public static Boolean bLightmapInfoValid=false; //true if lightmap info is valid (from native code)
    public static Boolean bLightgridInfoValid=false; //true if lightgrid info is valid (from native code)
    /// <summary>
    /// Number of entries in pPageInfo; each entry's m_iBufferOffset indexes into pUploadBuffer.
    /// </summary>
    public static int iPageCount=0; // page count if lightmaps are valid
    public static unsafe LightmapPageTweakInfo *pPageInfo=null; // all page texture info (if lightmaps are valid)
    public static unsafe byte *pUploadBuffer=null; // memory buffer where all textures are stored + format

    public static float fColorMulFactor = 1.0f;
    public static VIS_CFG_LightingMode eLightEquation = VIS_CFG_LightingMode.PFL;

    public static unsafe LightGridTweakInfo *pLightGridInfo=null; // lightgrid info if valid

    /// <summary>
    /// Copied from the scene and light grid during loading; release resets the first four.
    /// </summary>
    public static Boolean bLightmapBase=false;
    public static Boolean bLightmapRadiosity=false;
    public static Boolean bLightGridBase=false;
    public static Boolean bLightGridRadiosity=false;
    public static Boolean bNoBaseLight=false;
    public static Boolean bNoRadiosity=false;

    /// <summary>
    /// Start as identity and change only through ApplyColorMatrices.
    /// </summary>
    public static Matrix4F baseColorMat = Matrix4F.Identity;
    public static Matrix4F radiosityColorMat = Matrix4F.Identity;

    static public Boolean GetSceneLightmapInfo(Boolean bForceReload) 
    {
        // Freeing first clears the flags, so the check below fails and the data is loaded afresh.
        if (bForceReload)
            ReleaseLightmapInfo();
        // Either kind of data counts as loaded, so a scene with only a light grid is not reloaded
        // on every call.
        if (bLightmapInfoValid || bLightgridInfoValid)
            return true;
        unsafe
        {
            // Short-circuits, so nothing loads while no scene file is set.
            return MapLoaded() && LoadLightmapInfo(VisionEngine.SceneFile);
        }
    }

    static public unsafe void UpdateLightmaps(Boolean bImmediateViewUpdate)
    {
        // Only lightmap pages are uploaded; the light grid is not touched here.
        if (!bLightmapInfoValid)
            return;

        // update all lightmap textures in video memory
        for (int i = 0; i < iPageCount; i++)
            Vision.LightmapPage_UpdateTexture(pPageInfo + i, pUploadBuffer);

        EditorManager.ActiveView.UpdateView(bImmediateViewUpdate);
    }

    static public unsafe void ReleaseLightmapInfo()
    {
        // The null guards let release run before any load and any number of times.
        if (pPageInfo != null)
        {
            Vision.LightmapPage_DeleteArray(pPageInfo);
            pPageInfo = null;
        }
        if (pUploadBuffer != null)
        {
            Vision.FreeMemory(pUploadBuffer);
            pUploadBuffer = null;
        }
        iPageCount = 0;
        bLightgridInfoValid = false;
        bLightmapInfoValid = false;
        bLightmapBase = false;
        bLightmapRadiosity = false;
        bLightGridBase = false;
        bLightGridRadiosity = false;
        if (pLightGridInfo != null)
        {
            Vision.LightGrid_Delete(pLightGridInfo);
            pLightGridInfo = null;
        }
    }

    static public void ApplyColorMatrices(Matrix4F baseMat, Matrix4F radioMat)
    {
        baseColorMat = baseMat;
        radiosityColorMat = radioMat;
    }


    unsafe static public Boolean LoadLightmapInfo(sbyte* szV3DName)
    {
        // Releasing first means a failed or mismatched load leaves all data freed and the flags
        // false.
        ReleaseLightmapInfo();
        // The requested file must match the current scene by name, ignoring case.
        if (!MapLoaded() || String.Compare(new string(szV3DName), new string(VisionEngine.SceneFile), true) != 0)
            return false;

        IntPtr[][] pages = VisionEngine.SceneLightmapPages;
        if (pages.Length > 0)
        {
            // the upload buffer holds the data of all channel textures, page after page
            int iSize = 0;
            foreach (IntPtr[] page in pages)
                foreach (IntPtr tex in page)
                    if (tex != IntPtr.Zero)
                        iSize += ((VTextureObject*)tex)->m_iDataSize;
            pUploadBuffer = VisionEngine.NewArray<byte>(iSize);
            iPageCount = pages.Length;
            pPageInfo = VisionEngine.NewArray<LightmapPageTweakInfo>(iPageCount);
            iSize = 0;
            for (int i = 0; i < iPageCount; i++)
            {
                pPageInfo[i].m_iBufferOffset = iSize;
                // Each page is read as exactly four channels; an empty channel is stored as 0 and
                // does not advance the offset.
                for (int c = 0; c < 4; c++)
                {
                    VTextureObject* pTex = (VTextureObject*)pages[i][c];
                    pPageInfo[i].m_spChannelTextures[c] = (long)pTex;
                    if (pTex == null)
                        continue;
                    // Copies are packed back to back in the same page-then-channel order as the
                    // sizing pass, so each page's offset lines up with its data.
                    Buffer.MemoryCopy(pTex->m_pData, pUploadBuffer + iSize, pTex->m_iDataSize, pTex->m_iDataSize);
                    iSize += pTex->m_iDataSize;
                }
            }
            bLightmapInfoValid = true;
            bLightmapBase = VisionEngine.SceneLightmapBase;
            bLightmapRadiosity = VisionEngine.SceneLightmapRadiosity;
        }
        if (VisionEngine.LightGrid != null)
        {
            // The info struct only points at the engine's grid and copies none of its data.
            pLightGridInfo = VisionEngine.New<LightGridTweakInfo>();
            pLightGridInfo->m_pLightGrid = VisionEngine.LightGrid;
            bLightgridInfoValid = true;
            bLightGridBase = VisionEngine.LightGrid->m_bHasBase;
            bLightGridRadiosity = VisionEngine.LightGrid->m_bHasRadiosity;
        }
        // True when either lightmaps or a light grid were found.
        return bLightmapInfoValid || bLightgridInfoValid;
    }

    unsafe static public void SaveAllLightmaps()
    {                                  
        // Does nothing before a load, since iPageCount is then 0.
        for (int i = 0; i < iPageCount; i++)
            Vision.LightmapPage_Save(pPageInfo + i, pUploadBuffer);
    }

    static public Boolean MapLoaded()
    {
        unsafe
        {
            return VisionEngine.SceneFile != null;
        }
    }

    public LightmapManager()
    {
    }

    private void ReleaseResources()
    {
    }

    /// <summary>
    /// ReleaseResources is empty, so the static lightmap data stays until ReleaseLightmapInfo runs.
    /// </summary>
    protected virtual void Dispose(bool b) 
    {
        if( b ) {
            ReleaseResources();
        } 
    }

    public void Dispose()
    { 
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>One lightmap page as the tweaking works on it: its four channel textures (VTextureObject*, 0 where
/// absent) and where their data begin in the upload buffer.</summary>
public unsafe struct LightmapPageTweakInfo
{
    /// <summary>
    /// Stored as long so the fixed buffer can hold raw texture pointers; LoadLightmapInfo writes
    /// four per page.
    /// </summary>
    public fixed long m_spChannelTextures[4];
    /// <summary>
    /// Byte offset in pUploadBuffer where this page's first present channel begins.
    /// </summary>
    public int m_iBufferOffset;
}

/// <summary>The scene's light grid as the tweaking works on it.</summary>
public unsafe struct LightGridTweakInfo
{
    public VLightGrid_cl* m_pLightGrid;
}
