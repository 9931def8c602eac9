/*
 * Checks that the dynamic light, sun glare, volumetric cone, projector and post-processing effect
 * wrappers pass their setters through to their native engine objects. Most tests call setters,
 * export through the Export helper and read the single entry back as a native struct. Others
 * inspect GetNativeObject directly. Tests that change static engine state, SunGlareSupported or
 * PostProcessorClasses, restore it in a finally block.
 */
using System;
using CSharpFramework.DynamicProperties;
using CSharpFramework.Scene;
using Xunit;

namespace VisionManaged.Tests
{
  public unsafe class LightTests
  {
    /// <summary>
    /// Exports one instance to a fresh archive and requires OnExport to return true even when it
    /// writes no entry.
    /// </summary>
    static VArchive* Export(IEngineShapeInstance instance)
    {
      VArchive* archive = VArchive.Create();
      Assert.True(instance.OnExport(new SceneExportInfo { NativeShapeArchivePtr = (IntPtr)archive }));
      return archive;
    }

    [Fact]
    public void DynLightSettingsReachTheExportedLight()
    {
      var light = new EngineInstanceDynLight();
      light.SetPosition(1, 2, 3);
      // The intensity is expected back as the exported radius. Of the two fade distances and the
      // two influence masks, only the second of each is checked.
      light.SetIntensity(300);
      light.SetFadeDistances(100, 200);
      light.SetInfluenceBitMasks(3, 5);
      light.SetUseSpecular(true);
      light.SetAnimationTiming(2);
      light.SetAnimationPhase(0.5f);
      light.SetRemoveLightWhenFinished(true);
      light.SetMultiplier(1.5f);

      VisLightSource_cl l = Export(light)->Entries[0].Read<VisLightSource_cl>();
      Assert.Equal(3f, l.m_Object3D.m_vPosition.z);
      // No bitmask was set, so the light keeps the all-bits default.
      Assert.Equal(0xffffffff, l.m_Object3D.m_iVisibleBitmask);
      Assert.Equal(300f, l.m_fRadius);
      Assert.Equal(1.5f, l.m_fMultiplier);
      Assert.Equal(200f, l.m_fFadeEnd);
      Assert.Equal(5u, l.m_iObjectInfluenceMask);
      Assert.True(l.m_bUseSpecular);
      Assert.Equal(2f, l.m_fAnimTime);
      Assert.Equal(0.5f, l.m_fAnimPhase);
      Assert.True(l.m_bRemoveWhenAnimFinished);

      // The pointer is read before disposing so that liveness can be checked afterwards.
      IntPtr native = light.GetNativeObject();
      light.Dispose();
      Assert.False(VisionEngine.IsAlive((void*)native));
    }

    /// <summary>
    /// A light not exported as static is written as non-static. A static light that is triggered is
    /// written as static. A static, untriggered light is skipped unless export-when-not-relevant is
    /// set.
    /// </summary>
    [Theory]
    [InlineData(false, false, false, true, false)]
    [InlineData(true, true, false, true, true)]
    [InlineData(true, false, false, false, false)]
    [InlineData(true, false, true, true, true)]
    public void DynLightExportsAsStaticOnlyWhenRelevant(bool asStatic, bool triggered, bool whenNotRelevant, bool written, bool writtenStatic)
    {
      var light = new EngineInstanceDynLight();
      light.SetExportAsStatic(asStatic);
      light.SetTriggered(triggered);
      light.SetExportWhenNotRelevant(whenNotRelevant);

      VArchive* archive = Export(light);
      // A skipped light leaves the archive empty, so the entry is read only when one was written.
      Assert.Equal(written ? 1 : 0, archive->Entries.Count);
      if (written)
        Assert.Equal(writtenStatic, archive->Entries[0].Read<VisLightSource_cl>().m_bStatic);
      light.Dispose();
    }

    [Fact]
    public void HiddenDynLightHasBitmaskZero()
    {
      var light = new EngineInstanceDynLight();
      light.SetVisibleBitmask(0x0f);
      // Hiding zeroes the native mask, but the 0x0f set before is kept and comes back on
      // SetVisible(true).
      light.SetVisible(false);
      VisObject3D_cl* obj = (VisObject3D_cl*)light.GetNativeObject();
      Assert.Equal(0u, obj->m_iVisibleBitmask);
      light.SetVisible(true);
      Assert.Equal(0x0fu, obj->m_iVisibleBitmask);
      light.Dispose();
    }

    [Theory]
    [InlineData(true, 0x0f)]
    [InlineData(false, 0)]
    public void SunglareIsShownOnlyWhenTheEngineSupportsIt(bool supported, int expectedMask)
    {
      // Without sun-glare support the glare stays at mask 0, even though it is visible and has
      // 0x0f set. Intensity 512 is expected as 0.5 in either case.
      VisionEngine.SunGlareSupported = supported;
      try
      {
        var glare = new EngineInstanceSunglare();
        glare.SetVisible(true);
        glare.SetVisibleBitmask(0x0f);
        glare.SetGlareIntensity(512);
        VSunGlare* native = (VSunGlare*)glare.GetNativeObject();
        Assert.Equal(expectedMask, native->VisibleBitmask);
        Assert.Equal(0.5f, native->m_fIntensity);
        glare.Dispose();
      }
      finally
      {
        // Restores the default so that later tests build glares with support on.
        VisionEngine.SunGlareSupported = true;
      }
    }

    [Fact]
    public void VolumetricConeExportsItsSizeFactor()
    {
      var cone = new EngineInstanceVolumetricCone();
      cone.SetVisible(true);
      // Angles 90 and 30 are expected to give a size factor of 2, compared to five decimal places.
      // The second angle is stored as given.
      cone.SetConeAngles(90, 30);
      cone.SetDensity(0.25f);

      VolumetricCone_cl c = Export(cone)->Entries[0].Read<VolumetricCone_cl>();
      Assert.Equal(2f, c.m_fConeSizeFactor, 5);
      Assert.Equal(30f, c.m_angleY);
      Assert.Equal(0.25f, c.m_fDensity);
      // Visibility is expected as exactly the visible flag, with no other object flag set.
      Assert.Equal(Native.V_FLAG_IS_VISIBLE, c.m_Object3D.m_iObject3DFlags);
      cone.Dispose();
    }

    [Fact]
    public void ProjectorSettingsReachTheExportedWallmark()
    {
      var projector = new EngineInstanceProjector();
      projector.SetVisible(true);
      projector.SetUniqueID(77);
      projector.SetConeAngles(20, 30);
      projector.SetLength(500);
      projector.SetTransparency(TransparencyType.Additive);
      // Only the effect name, not the library, is checked on the exported wallmark.
      projector.SetCustomShaderEffect(new ShaderEffectConfig("Lib", "Fx"));
      projector.SetPosition(300, 150, 75);
      projector.SetOrientation(45, -30, 5);

      VArchiveEntry entry = Export(projector)->Entries[0];
      VProjectedWallmark w = entry.Read<VProjectedWallmark>();
      Assert.Equal("VProjectedWallmark", entry.TypeName);
      Assert.Equal(0xffffffff, w.m_Object3D.m_iVisibleBitmask);
      Assert.Equal(77L, w.m_Object3D.m_Base.m_iUniqueID);
      Assert.Equal(new hkvVec3(300, 150, 75), w.m_Object3D.m_vPosition);
      Assert.Equal(new hkvVec3(45, -30, 5), w.m_Object3D.m_vOrientation);
      Assert.Equal(30f, w.m_fConeAngleY);
      Assert.Equal(500f, w.m_fLength);
      Assert.Equal(TransparencyType.Additive, w.m_eTransparency);
      Assert.Equal("Fx", new string(w.m_pCustomEffect->m_szEffectName));
      projector.Dispose();
    }

    [Fact]
    public void PostProcessingEffectDrivesTheEnginePostProcessor()
    {
      // The class must be known to the engine before SetClassName can succeed, and the property
      // manager needs a collection type of the same name.
      VisionEngine.PostProcessorClasses.Add("Bloom");
      var manager = new DynamicPropertyManager();
      manager.AddCollectionType(new DynamicPropertyCollectionType("Bloom"));
      var fx = new EngineInstancePostProcessingEffect();
      try
      {
        Assert.True(fx.SetClassName("Bloom"));
        fx.SetKey("MainBloom");
        var props = new DynamicPropertyCollection(EngineInstancePostProcessingEffect.GetClassPropertyType(manager, "Bloom"));
        props.Values["Intensity"] = 0.5f;
        fx.SetAllVariables(props);
        fx.Activate();

        var p = (VPostProcessingBaseComponent*)fx.GetNativeObject();
        Assert.Equal("Bloom", props.CollectionType.UniqueName);
        Assert.Equal("MainBloom", new string(p->m_szKey));
        // The float 0.5 set in the collection reaches the native component as the string "0.5".
        Assert.Equal("0.5", p->Variables["Intensity"]);
        Assert.True(p->m_bActive && fx.IsActivated());

        VisionEngine.PostProcessorClasses.Add("VPostProcessGlow");
        // Changing class replaces the native component, so the pointer is read again. The active
        // state carries over.
        Assert.True(fx.SetClassName("VPostProcessGlow"));
        p = (VPostProcessingBaseComponent*)fx.GetNativeObject();
        Assert.True(p->m_bActive && fx.IsActivated());

        EngineInstancePostProcessingEffect.DeactivateAll();
        Assert.False(p->m_bActive || fx.IsActivated());
        fx.Activate();
        // After a failed class change the effect no longer counts as activated.
        Assert.False(fx.SetClassName("NoSuchEffect"));
        Assert.False(fx.IsActivated());
      }
      finally
      {
        fx.Dispose();
        // Removes the added class names so the shared registry is as it was.
        VisionEngine.PostProcessorClasses.Remove("Bloom");
        VisionEngine.PostProcessorClasses.Remove("VPostProcessGlow");
      }
    }

    [Fact]
    public void PostProcessingEffectOfUnknownClassHasNoPostProcessor()
    {
      var fx = new EngineInstancePostProcessingEffect();
      Assert.False(fx.SetClassName("NoSuchEffect"));
      fx.Activate();
      // An unknown class leaves no native component, and Activate then has nothing to turn on.
      Assert.Equal(IntPtr.Zero, fx.GetNativeObject());
      Assert.False(fx.IsActivated());
      fx.Dispose();
    }
  }
}
