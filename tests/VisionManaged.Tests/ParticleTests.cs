/*
 * Checks EngineInstanceParticleGroup and EngineInstanceConstraint against their native particle
 * effect and constraint objects. NewGroup registers an effect file with a layer count, and the
 * group then loads it by name. Tests set values through the wrappers and read them back from the
 * native structs or from archive entries. Constraints are separate instances, attached to a group
 * with AddConstraint and exported on their own. The Setters table lets one theory apply the
 * setters that a constraint type should ignore.
 */
using System;
using System.Collections.Generic;
using CSharpFramework.Scene;
using VisionManaged;
using Xunit;
using CT = VisionManaged.EngineInstanceConstraint.ConstraintType_e;

namespace VisionManaged.Tests
{
  public unsafe class ParticleTests
  {
    /// <summary>
    /// The layer count becomes the effect's particle group count, one group per layer.
    /// </summary>
    static EngineInstanceParticleGroup NewGroup(string file, int layers)
    {
      VisionEngine.RegisterEffectFile(file, layers);
      return new EngineInstanceParticleGroup(file);
    }

    [Fact]
    public void ParticleGroupCreatesTheEffectOfItsFileAndDrivesIt()
    {
      VisParticleEffectFile_cl* file = VisionEngine.RegisterEffectFile("rain.xml", 3);
      var group = new EngineInstanceParticleGroup("rain.xml");
      var fx = (VisParticleEffect_cl*)group.GetParticleGroupPtr();
      Assert.True(fx->m_pSourceFX == file);
      Assert.Equal(0xffffffffu, fx->m_Object3D.m_iVisibleBitmask);

      group.SetPosition(1, 2, 3);
      group.SetOrientation(10, 20, 30);
      group.SetVisibleBitmask(6);
      // Scaling (1,2,3) is expected to appear as the single value 2 on the effect.
      group.SetScaling(1, 2, 3);
      group.SetLightInfluenceBitmask(5);
      group.SetRandomBaseSeed(42);
      group.SetApplyTimeOfDayLight(true);
      group.SetRemoveWhenFinished(false);
      group.SetHalted(true);

      Assert.Equal(3, fx->GetParticleGroupCount());
      Assert.Equal(2, fx->GetParticleGroup(2)->m_iLayerIndex);
      Assert.Equal(new hkvVec3(1, 2, 3), fx->m_Object3D.m_vPosition);
      Assert.Equal(new hkvVec3(10, 20, 30), fx->m_Object3D.m_vOrientation);
      Assert.Equal(6u, fx->m_Object3D.m_iVisibleBitmask);
      Assert.Equal(2.0f, fx->m_fScaling);
      Assert.Equal(5u, fx->m_iLightInfluenceBitmask);
      Assert.Equal(42u, fx->m_iRandomBaseSeed);
      // One restart is expected after this run of setters.
      Assert.Equal(1, fx->m_iRestartCount);
      Assert.True(group.GetApplyTimeOfDayLight());
      Assert.False(fx->m_bRemoveWhenFinished);
      Assert.True(group.IsHalted());

      group.SetVisible(false);
      // Hiding zeroes the bitmask that SetVisibleBitmask set to 6.
      Assert.Equal(0u, fx->m_Object3D.m_iVisibleBitmask);

      group.DisposeObject();
      Assert.False(VisionEngine.IsAlive(fx));
      Assert.True(group.GetParticleGroupPtr() == null);
    }

    [Fact]
    public void ParticleEffectsAndConstraintsAreWrittenIntoTheArchive()
    {
      var rain = NewGroup("export_rain.xml", 2);
      var snow = NewGroup("export_snow.xml", 4);
      // No file is registered under this name, so this group writes no entry although OnExport
      // still succeeds. Its particle calls must not fail.
      var missing = new EngineInstanceParticleGroup("not_registered.xml");
      var fan = new EngineInstanceConstraint(CT.Fan);
      var cyclone = new EngineInstanceConstraint(CT.Cyclone);
      var box = new EngineInstanceConstraint(CT.AABox);
      rain.SetPosition(1, 2, 3);
      snow.SetVisibleBitmask(4);
      fan.SetIntensity(5);
      cyclone.SetLength(6);
      box.SetInside(true);
      foreach (var c in new[] { fan, cyclone, box })
        rain.AddConstraint(c);
      missing.UpdateParticleColors();
      Assert.False(missing.IsLifeTimeOver());

      VArchive* archive = VArchive.Create();
      var scene = new IEngineShapeInstance[] { rain, snow, missing, fan, cyclone, box };
      foreach (IEngineShapeInstance inst in scene)
        Assert.True(inst.OnExport(new SceneExportInfo { NativeShapeArchivePtr = (IntPtr)archive }));

      // Six instances give five entries in export order. The missing group writes none, and the
      // constraints added to rain are written as entries of their own.
      Assert.Equal(new[] { "VisParticleEffect_cl", "VisParticleEffect_cl", "VisParticleAffectorFan_cl", "VisParticleAffectorCyclone_cl", "VisParticleConstraintAABox_cl" },
        archive->Entries.ConvertAll(e => e.TypeName));
      Assert.Equal(new hkvVec3(1, 2, 3), archive->Entries[0].Read<VisParticleEffect_cl>().m_Object3D.m_vPosition);
      // Each exported group count equals the layer count given at registration.
      Assert.Equal(new[] { 2, 4 }, new[] { archive->Entries[0].Read<VisParticleEffect_cl>().m_iGroupCount, archive->Entries[1].Read<VisParticleEffect_cl>().m_iGroupCount });
      Assert.Equal(4u, archive->Entries[1].Read<VisParticleEffect_cl>().m_Object3D.m_iVisibleBitmask);
      Assert.Equal(5f, archive->Entries[2].Read<VisParticleAffectorFan_cl>().m_fIntensity);
      Assert.Equal(6f, archive->Entries[3].Read<VisParticleAffectorCyclone_cl>().m_fLength);
      Assert.True(archive->Entries[4].Read<VisParticleConstraintAABox_cl>().m_bInside);
      foreach (IEngineShapeInstance inst in scene)
        inst.Dispose();
    }

    [Theory]
    [InlineData(CT.Sphere, "VisParticleConstraintSphere_cl")]
    [InlineData(CT.YAxis, "VisParticleConstraintYAxis_cl")]
    public void ConstraintOfATypeIsHandedToTheEffect(CT type, string nativeClass)
    {
      var group = NewGroup("sparks.xml", 1);
      var fx = (VisParticleEffect_cl*)group.GetParticleGroupPtr();
      var constraint = new EngineInstanceConstraint(type);
      VisParticleConstraint_cl* c = constraint.GetConstraint();
      Assert.Equal(nativeClass, VisionEngine.TypeOf(c).Name);

      constraint.SetPosition(4, 5, 6);
      constraint.SetRadius(7);
      constraint.SetInside(true);
      constraint.SetReflection(EngineInstanceConstraint.ConstraintReflectionType_e.Glide, 0.5f);
      constraint.SetAffectBitmask(3);
      group.AddConstraint(constraint);
      // Adding the same constraint twice leaves one entry in the effect's list.
      group.AddConstraint(constraint);

      Assert.Equal(new List<IntPtr> { (IntPtr)c }, fx->Constraints);
      Assert.Equal(new hkvVec3(4, 5, 6), c->m_Object3D.m_vPosition);
      Assert.Equal(7.0f, ((VisParticleConstraintSphere_cl*)c)->m_fRadius);
      Assert.True(((VisParticleConstraintSphere_cl*)c)->m_bInside);
      // The reflection type and its 0.5 reach the native constraint as reflect behavior and
      // persistance.
      Assert.Equal(VIS_CONSTRAINT_REFLECT_BEHAVIOR_e.CONSTRAINT_REFLECT_GLIDE, c->m_eReflectBehavior);
      Assert.Equal(0.5f, c->m_fPersistance);
      Assert.Equal(3, c->m_iAffectedLayerBitmask);

      group.RemoveConstraint(constraint);
      Assert.Empty(fx->Constraints);
      // After removal the constraint can be disposed on its own, and its native object is then
      // gone.
      constraint.DisposeObject();
      Assert.False(VisionEngine.IsAlive(c));
      group.DisposeObject();
    }

    /// <summary>
    /// The keys are the space-separated names in the theory rows below. A name missing here would
    /// throw when it is looked up.
    /// </summary>
    static readonly Dictionary<string, Action<EngineInstanceConstraint>> Setters = new Dictionary<string, Action<EngineInstanceConstraint>>
    {
      { "Radius", c => c.SetRadius(9) },
      { "Inside", c => c.SetInside(true) },
      { "Extent", c => c.SetInfiniteExtent(false) },
      { "Intensity", c => c.SetIntensity(9) },
      { "Cone", c => c.SetConeAngle(9) },
      { "Length", c => c.SetLength(9) },
      { "Random", c => c.SetRandomness(9) },
    };

    [Theory]
    [InlineData(CT.GroundPlane, "Radius Inside Extent Intensity Cone Length Random")]
    [InlineData(CT.Plane, "Radius Inside Intensity Cone Length Random")]
    [InlineData(CT.Point, "Inside Extent Intensity Cone Length Random")]
    [InlineData(CT.AABox, "Radius Extent Intensity Cone Length Random")]
    [InlineData(CT.Fan, "Radius Inside Extent Length")]
    [InlineData(CT.Cyclone, "Inside Extent Cone Random")]
    [InlineData(CT.GravityPoint, "Inside Extent Cone Length Random")]
    public void SettersOfOtherTypesLeaveTheConstraintUnchanged(CT type, string setters)
    {
      var constraint = new EngineInstanceConstraint(type);
      byte* p = (byte*)constraint.GetConstraint();
      // The whole native object is copied byte by byte, sized by VisionEngine.SizeOf, so any field
      // a setter touches shows as a difference.
      int size = VisionEngine.SizeOf(p);
      var before = new byte[size];
      System.Runtime.InteropServices.Marshal.Copy((IntPtr)p, before, 0, size);

      // Each listed setter is expected not to apply to this constraint type and so to change
      // nothing.
      foreach (string name in setters.Split(' '))
        Setters[name](constraint);

      var after = new byte[size];
      System.Runtime.InteropServices.Marshal.Copy((IntPtr)p, after, 0, size);
      Assert.Equal(before, after);
      constraint.DisposeObject();
    }

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void OnlyAHaltedEffectRespawnsOnScaling(bool halted, int respawns)
    {
      var group = NewGroup("smoke.xml", 1);
      var fx = (VisParticleEffect_cl*)group.GetParticleGroupPtr();
      group.SetHalted(halted);

      // A halted effect respawns once on scaling, and its handle count rises with it. A running
      // effect only takes the new scale.
      group.SetScaling(3, 3, 3);

      Assert.Equal(3.0f, fx->m_fScaling);
      Assert.Equal(respawns, fx->m_iRespawnCount);
      Assert.Equal(respawns, fx->m_iHandleCount);
      group.DisposeObject();
    }

    [Fact]
    public void NestedUpdateParamsRespawnOnceAtTheLastEnd()
    {
      var group = NewGroup("fire.xml", 2);
      var fx = (VisParticleEffect_cl*)group.GetParticleGroupPtr();

      // Begin and End nest like a counter, and the respawn requested inside is held until the
      // outermost End.
      group.BeginUpdateParams();
      group.BeginUpdateParams();
      group.RespawnAllParticles();
      group.EndUpdateParams();
      Assert.Equal(0, fx->m_iRespawnCount);

      group.EndUpdateParams();
      Assert.Equal(1, fx->m_iRespawnCount);
      Assert.Equal(1, fx->m_iHandleCount);
      // The respawn also flags both layers of this two-layer effect to re-evaluate brightness in
      // the next frame.
      Assert.True(fx->GetParticleGroup(0)->m_bEvaluateBrightnessNextFrame);
      Assert.True(fx->GetParticleGroup(1)->m_bEvaluateBrightnessNextFrame);
      group.DisposeObject();
    }
  }
}
