/*
 * Checks LightmapManager, which reads a loaded scene's lightmap pages and light grid into static
 * buffers, writes edits back into textures and saved files, and releases it all. LoadScene sets up
 * the Level.v3d scene with known texture bytes. The class's Dispose, which xUnit runs after each
 * test, releases the info, unloads the scene and clears saved files so that the static state
 * starts empty.
 */
using System;
using System.Runtime.InteropServices;
using CSharpFramework;
using Xunit;

namespace VisionManaged.Tests
{
  public unsafe class LightmapTests : IDisposable
  {
    // "Level.v3d": page 0 with two channel textures, page 1 with one (returned); base light only in the lightmaps.
    private static VTextureObject* LoadScene(bool bLightGrid)
    {
      // Page 0 holds lm0_0 (1,2,3) and lm0_1 (4,5,6), and page 1 holds lm1_0 (7,8). Unused channel
      // slots are zero.
      VTextureObject* pTex = VisionEngine.NewTexture("lm1_0.dds", new byte[] { 7, 8 });
      IntPtr[][] pages = {
        new[] { (IntPtr)VisionEngine.NewTexture("lm0_0.dds", new byte[] { 1, 2, 3 }), (IntPtr)VisionEngine.NewTexture("lm0_1.dds", new byte[] { 4, 5, 6 }), IntPtr.Zero, IntPtr.Zero },
        new[] { (IntPtr)pTex, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero } };
      VLightGrid_cl* pGrid = null;
      if (bLightGrid)
      {
        pGrid = VisionEngine.New<VLightGrid_cl>();
        // The grid reports radiosity only, which the tests expect as grid radiosity without grid
        // base.
        pGrid->m_bHasRadiosity = true;
      }
      VisionEngine.LoadScene("Level.v3d", pages, true, false, pGrid);
      return pTex;
    }

    private static byte[] Bytes(byte* p, int n)
    {
      byte[] a = new byte[n];
      Marshal.Copy((IntPtr)p, a, 0, n);
      return a;
    }

    private static bool AnyInfo()
    {
      // True if any of the six info flags is still set. Used to check that release clears them
      // all.
      return LightmapManager.bLightmapInfoValid || LightmapManager.bLightgridInfoValid || LightmapManager.bLightmapBase
        || LightmapManager.bLightmapRadiosity || LightmapManager.bLightGridBase || LightmapManager.bLightGridRadiosity;
    }

    public void Dispose()
    {
      LightmapManager.ReleaseLightmapInfo();
      VisionEngine.LoadScene(null, new IntPtr[0][], false, false, null);
      VisionEngine.SavedFiles.Clear();
    }

    [Fact]
    public void ReadsTheScenesLightmapsThenUpdatesSavesAndReleasesThem()
    {
      VTextureObject* pTex = LoadScene(true);
      int iViewUpdates = EditorManager.ActiveView.UpdateCount;

      Assert.True(LightmapManager.GetSceneLightmapInfo(false));
      Assert.Equal(2, LightmapManager.iPageCount);
      Assert.True(LightmapManager.bLightmapBase && !LightmapManager.bLightmapRadiosity);
      Assert.True(LightmapManager.bLightgridInfoValid && !LightmapManager.bLightGridBase && LightmapManager.bLightGridRadiosity);
      byte* pBuffer = LightmapManager.pUploadBuffer;
      // The upload buffer packs the textures in page and channel order, so index 6 is the first
      // byte of page 1.
      Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Bytes(pBuffer, 8));

      pBuffer[6] = 70; // a tweak of page 1
      LightmapManager.UpdateLightmaps(true);
      // UpdateLightmaps copies the edited buffer back into the texture and refreshes the active
      // view once.
      Assert.Equal(new byte[] { 70, 8 }, Bytes(pTex->m_pData, 2));
      Assert.Equal(iViewUpdates + 1, EditorManager.ActiveView.UpdateCount);

      LightmapManager.SaveAllLightmaps();
      // Both the untouched and the edited texture are saved with their current bytes.
      Assert.Equal(new byte[] { 4, 5, 6 }, VisionEngine.SavedFiles["lm0_1.dds"]);
      Assert.Equal(new byte[] { 70, 8 }, VisionEngine.SavedFiles["lm1_0.dds"]);

      LightmapPageTweakInfo* pPages = LightmapManager.pPageInfo;
      LightGridTweakInfo* pGrid = LightmapManager.pLightGridInfo;
      LightmapManager.ReleaseLightmapInfo();
      Assert.False(VisionEngine.IsAlive(pPages) || VisionEngine.IsAlive(pBuffer) || VisionEngine.IsAlive(pGrid));
      Assert.False(AnyInfo());
      Assert.Equal(0, LightmapManager.iPageCount);
    }

    [Fact]
    public void WithoutThatSceneLoadedThereIsNoLightmapInfoAndNothingToUpdate()
    {
      int iViewUpdates = EditorManager.ActiveView.UpdateCount;
      Assert.False(LightmapManager.MapLoaded());
      Assert.False(LightmapManager.GetSceneLightmapInfo(true));
      LightmapManager.UpdateLightmaps(true);
      Assert.Equal(iViewUpdates, EditorManager.ActiveView.UpdateCount);

      LoadScene(true);
      // A different scene name gives no info, while the loaded name matches regardless of case.
      Assert.False(LightmapManager.LoadLightmapInfo(VisionEngine.NewString("Other.v3d")));
      Assert.False(AnyInfo());
      Assert.True(LightmapManager.LoadLightmapInfo(VisionEngine.NewString("level.V3D")));
    }

    [Fact]
    public void LightmapsWithoutALightGridAreReadAgainOnlyWhenForced()
    {
      VTextureObject* pTex = LoadScene(false);
      Assert.True(LightmapManager.GetSceneLightmapInfo(false));
      Assert.True(LightmapManager.bLightmapInfoValid);
      Assert.False(LightmapManager.bLightgridInfoValid || LightmapManager.bLightGridBase || LightmapManager.bLightGridRadiosity);
      Assert.True(LightmapManager.pLightGridInfo == null);

      pTex->m_pData[0] = 9;
      Assert.True(LightmapManager.GetSceneLightmapInfo(false));
      // Without force the earlier read is kept, so the texture edit shows only after
      // GetSceneLightmapInfo(true).
      Assert.Equal(7, LightmapManager.pUploadBuffer[6]);
      Assert.True(LightmapManager.GetSceneLightmapInfo(true));
      Assert.Equal(9, LightmapManager.pUploadBuffer[6]);
    }

    [Fact]
    public void ReleasingTwiceLeavesTheInfoClearedAndReadableAgain()
    {
      LoadScene(true);
      LightmapManager.GetSceneLightmapInfo(false);
      LightmapManager.ReleaseLightmapInfo();
      // Releasing a second time does nothing more and leaves all pointers null.
      LightmapManager.ReleaseLightmapInfo();
      Assert.True(LightmapManager.pPageInfo == null && LightmapManager.pUploadBuffer == null && LightmapManager.pLightGridInfo == null);
      Assert.False(AnyInfo());

      Assert.True(LightmapManager.GetSceneLightmapInfo(false));
      Assert.Equal(2, LightmapManager.iPageCount);
    }
  }
}
