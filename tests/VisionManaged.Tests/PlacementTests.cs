/*
 * Checks the auto-placement settings in four areas. Clone must give independent material lists. A
 * BinaryFormatter round trip must keep the set values and fill in defaults. A material include
 * must resolve its density texture from a native surface's texture slots. Material names must
 * match either in full ignoring case or by regular expression. The first test changes
 * EditorManager.Settings and puts it back, and the native surfaces come from VisionEngine
 * allocations made by NewSurface.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using CSharpFramework;
using CSharpFramework.Math;
using Xunit;

namespace VisionManaged.Tests
{
  public unsafe class PlacementTests
  {
    /// <summary>
    /// Serializes into memory and reads back a new object; the position has to be rewound to 0, or
    /// Deserialize would start reading at the end of the written data.
    /// </summary>
    private static T RoundTrip<T>(T obj)
    {
      BinaryFormatter formatter = new BinaryFormatter();
      using (MemoryStream stream = new MemoryStream())
      {
        formatter.Serialize(stream, obj);
        stream.Position = 0;
        return (T)formatter.Deserialize(stream);
      }
    }

    // A surface with a diffuse texture and two auxiliary textures.
    private static VisSurface_cl* NewSurface()
    {
      VisSurface_cl* pSurface = VisionEngine.New<VisSurface_cl>();
      VisSurfaceTextures_cl* pTextures = &pSurface->m_Textures;
      pTextures->m_spDiffuseTexture = VisionEngine.New<VTextureObject>();
      // The auxiliary slots are an array of pointers, allocated as IntPtr-sized entries and cast;
      // the count set below has to match the two entries filled in.
      pTextures->m_spAuxiliaryTextures = (VTextureObject**)VisionEngine.NewArray<IntPtr>(2);
      pTextures->m_spAuxiliaryTextures[0] = VisionEngine.New<VTextureObject>();
      pTextures->m_spAuxiliaryTextures[1] = VisionEngine.New<VTextureObject>();
      pTextures->m_iAuxiliaryTextureCount = 2;
      return pSurface;
    }

    [Fact]
    public void SettingsWithMaterialsSurviveSavingAndGiveTheSurfacesDensityTexture()
    {
      AutoPlacementProperties props = new AutoPlacementProperties { Density = 0.25f, MaxYaw = 90f, HeightOffset = -3f };
      props.MaterialIncludes = new[] { new PlacementMaterialInclude {
        _materialName = "Grass", _densityTexture = PlacementMaterialInclude.AUX1_TEXTURE, _densityTextureMask = new Vector4F(0f, 1f, 0f, 0f), _density = 0.5f } };
      // The exclude is created while the scaling is 2, so it takes its default border at that
      // scale; finally sets the scaling back to 1 so later tests see the normal value.
      EditorManager.Settings.GlobalUnitScaling = 2f;
      try
      {
        props.MaterialExcludes = new[] { new PlacementMaterialExclude { _materialName = "Rock.*", _bIsRegEx = true } };
      }
      finally
      {
        EditorManager.Settings.GlobalUnitScaling = 1f;
      }

      // Changing the clone must leave the original untouched, so the include density stays 0.5 and
      // the exclude border stays 400: the material arrays are not shared between the two objects.
      AutoPlacementProperties copy = (AutoPlacementProperties)props.Clone();
      copy.MaterialIncludes[0]._density = 0.75f;
      copy.MaterialExcludes[0]._border = 10f;
      Assert.Equal(new[] { 0.5f, 400f }, new[] { props.MaterialIncludes[0]._density, props.MaterialExcludes[0]._border });

      AutoPlacementProperties loaded = RoundTrip(props);
      // Besides the three values set above, the loaded object carries the defaults: randomness 1,
      // minimum yaw 0, average scale 1 and scale variation 0.2.
      Assert.Equal(new[] { 0.25f, 1f, 0f, 90f, 1f, 0.2f, -3f },
        new[] { loaded.Density, loaded.DistributionRandomness, loaded.MinYaw, loaded.MaxYaw, loaded.AverageScale, loaded.ScaleVariation, loaded.HeightOffset });
      PlacementMaterialInclude include = Assert.Single(loaded.MaterialIncludes);
      Assert.Equal("Grass", include._materialName);
      Assert.Equal(0.5f, include._density);
      Assert.Equal(new Vector4F(0f, 1f, 0f, 0f), include._densityTextureMask);
      PlacementMaterialExclude exclude = Assert.Single(loaded.MaterialExcludes);
      Assert.Equal("Rock.*", exclude._materialName);
      Assert.True(exclude._bIsRegEx);
      Assert.Equal(400f, exclude._border); // the default border at unit scaling 2, as saved

      VisSurface_cl* pSurface = NewSurface();
      bool bIsSurfaceTexture;
      // With AUX1_TEXTURE the include returns the surface's auxiliary slot at index 1 and reports
      // it as a surface texture.
      Assert.True(include.GetMaterialTexture(pSurface, &bIsSurfaceTexture) == pSurface->m_Textures.m_spAuxiliaryTextures[1]);
      Assert.True(bIsSurfaceTexture);
    }

    /// <summary>
    /// A slot name counts as a surface texture even when the slot is missing and null comes back,
    /// as with #2 when only slots 0 and 1 exist; a file name is not a surface texture, and null is
    /// expected for it here too.
    /// </summary>
    [Theory]
    [InlineData("<Diffuse Texture>", true, true)]
    [InlineData("<Auxiliary Texture #2>", false, true)] // beyond the surface's two auxiliary textures
    [InlineData("Detail.dds", false, false)]
    public void TheDensityTextureIsTheSurfaceTextureItNames(string densityTexture, bool bDiffuse, bool bExpectedSurfaceTexture)
    {
      VisSurface_cl* pSurface = NewSurface();
      PlacementMaterialInclude include = new PlacementMaterialInclude { _densityTexture = densityTexture };
      bool bIsSurfaceTexture;
      VTextureObject* pTex = include.GetMaterialTexture(pSurface, &bIsSurfaceTexture);
      Assert.True(pTex == (bDiffuse ? pSurface->m_Textures.m_spDiffuseTexture : null));
      Assert.Equal(bExpectedSurfaceTexture, bIsSurfaceTexture);
    }

    /// <summary>
    /// A plain name must match the whole name ignoring case, so Grass2 fails; the regular
    /// expression also ignores case. The managed string overload and the native string overload
    /// must agree.
    /// </summary>
    [Theory]
    [InlineData("Grass", false, "GRASS", true)]
    [InlineData("Grass", false, "Grass2", false)]
    [InlineData("^gr.*s$", true, "GrAss", true)]
    public void MatchesTheMaterialNamePlainOrAsRegularExpression(string pattern, bool bIsRegEx, string name, bool bExpected)
    {
      PlacementMaterialInclude material = new PlacementMaterialInclude { _materialName = pattern, _bIsRegEx = bIsRegEx };
      Assert.Equal(bExpected, material.MatchesMaterialName(name));
      Assert.Equal(bExpected, material.MatchesMaterialName(VisionEngine.NewString(name)));
    }
  }
}
