// The start: a short host that does the level editor's part. It loads the plug-in, creates engine instances for a
// few shapes as the editor would, sets their properties, exports the scene into an archive, prints what the
// archive recorded, and unloads the plug-in.
using System;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using VisionManaged;

unsafe static class Program
{
  static void Main()
  {
    ManagedModule.InitManagedModule();
    Console.WriteLine("plug-in loaded: " + ManagedModule.GetEnginePlugin_VisionEnginePlugin()->m_bInitialized);

    // the editor's engine has the model that the entity shape names
    VisionEngine.CreateModel("models/barrel.model", 0, new[] { VisLightingMethod_e.LightGrid });

    Shape3D barrelShape = new Shape3D("Barrel");
    EngineInstanceEntity barrel = new EngineInstanceEntity("VisBaseEntity_cl", "models/barrel.model", barrelShape, null, true);
    barrelShape._engineInstance = barrel;
    barrel.SetPosition(100f, 200f, 0f);
    barrel.SetOrientation(90f, 0f, 0f);
    barrel.SetVisibleBitmask(0x3);

    EngineInstanceDynLight light = new EngineInstanceDynLight();
    light.SetPosition(0f, 0f, 300f);
    light.SetIntensity(500f);
    light.SetVisibleBitmask(0xff);
    light.SetVisible(true);

    EngineInstanceTriggerBox trigger = new EngineInstanceTriggerBox();
    trigger.SetPosition(50f, 50f, 0f);
    trigger.SetBoxDimensions(TriggerShape_e.BOX, 100f, 100f, 200f);
    trigger.SetEnabled(true);

    VArchive* archive = VArchive.Create();
    SceneExportInfo info = new SceneExportInfo { NativeShapeArchivePtr = (IntPtr)archive };
    foreach (IEngineShapeInstance instance in new IEngineShapeInstance[] { barrel, light, trigger })
      instance.OnExport(info);

    Console.WriteLine("archive: " + archive->m_iObjectCount + " objects");
    foreach (VArchiveEntry entry in archive->Entries)
    {
      VisObject3D_cl obj = entry.Read<VisObject3D_cl>();
      Console.WriteLine("  {0}: position ({1}, {2}, {3}), orientation ({4}, {5}, {6}), visible bitmask 0x{7:X}",
        entry.TypeName, obj.m_vPosition.x, obj.m_vPosition.y, obj.m_vPosition.z,
        obj.m_vOrientation.x, obj.m_vOrientation.y, obj.m_vOrientation.z, obj.m_iVisibleBitmask);
    }

    foreach (IEngineShapeInstance instance in new IEngineShapeInstance[] { barrel, light, trigger })
      instance.Dispose();
    ManagedModule.DeInitManagedModule();
    Console.WriteLine("plug-in unloaded: " + !ManagedModule.GetEnginePlugin_VisionEnginePlugin()->m_bInitialized);
  }
}
