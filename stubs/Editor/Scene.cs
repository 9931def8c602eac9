// Stand-in for the level editor's framework (CSharpFramework.Scene): the engine-instance base class that the
// plug-in's wrappers derive from, the export info, and the scene-side types they name. Not the editor's code;
// only the members that the plug-in uses, with plain behaviour.
using System;
using System.Collections.Generic;
using CSharpFramework.Math;
using CSharpFramework.Shapes;

namespace CSharpFramework.Scene
{
  /// <summary>What the editor hands each engine instance when it saves a scene.</summary>
  public class SceneExportInfo
  {
    /// <summary>The native VArchive that the scene is written into.</summary>
    public IntPtr NativeShapeArchivePtr;
  }

  /// <summary>A zone of the scene: a group of shapes that is loaded as one.</summary>
  public class Zone
  {
    public string ZoneName;
    public readonly ShapeCollection Shapes = new ShapeCollection();

    public Zone(string name) { ZoneName = name; }
  }

  /// <summary>Base of every engine instance: the editor creates one for each shape and calls these.</summary>
  public abstract class IEngineShapeInstance : IDisposable
  {
    public virtual void DisposeObject() { }
    public virtual IntPtr GetNativeObject() { return IntPtr.Zero; }
    public virtual void SetVisible(bool bStatus) { }
    public virtual void SetPosition(float x, float y, float z) { }
    public virtual void SetOrientation(float yaw, float pitch, float roll) { }
    public virtual void SetScaling(float x, float y, float z) { }
    public virtual bool GetPosition(ref Vector3F enginePosition) { return false; }
    public virtual bool GetOrientation(ref Vector3F engineOrientation) { return false; }
    public virtual void SetUniqueID(ulong iID) { }
    public virtual void SetObjectKey(string key) { }
    public virtual void SetParentZone(Zone zone) { }
    public virtual void OnRecomputeVisibility() { }
    public virtual void OnPostEngineInstanceCreation() { }
    public virtual void TraceShape(Shape3D ownerShape, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result) { }
    public virtual bool GetLocalBoundingBox(ref BoundingBox bbox) { return false; }
    public virtual bool OnExport(SceneExportInfo info) { return true; }
    public virtual bool SupportsComponents { get { return false; } }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
        DisposeObject();
    }
  }

  /// <summary>The shader effect chosen for a shape: an effect of an effect library.</summary>
  public class ShaderEffectConfig
  {
    public string EffectLib;
    public string EffectName;

    public ShaderEffectConfig(string effectLib, string effectName)
    {
      EffectLib = effectLib;
      EffectName = effectName;
    }
  }

  /// <summary>A custom material set (variant) of a model: it wraps the native texture set.</summary>
  public unsafe class CustomMaterialSetProvider
  {
    public string Name;
    private readonly void* _textureSet;

    public CustomMaterialSetProvider(string name, void* textureSet)
    {
      Name = name;
      _textureSet = textureSet;
    }

    public void* GetTextureSet() { return _textureSet; }
  }

  /// <summary>The material variants that the editor knows for one model file.</summary>
  public class IMaterialProvider
  {
    public readonly Dictionary<string, object> Variants = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

    public object FindVariantByName(string variantName)
    {
      object variant;
      return variantName != null && Variants.TryGetValue(variantName, out variant) ? variant : null;
    }
  }

  public enum TransparencyType
  {
    None = 0,
    Alpha = 1,
    Additive = 2,
    AlphaTest = 3,
    Modulate = 4,
  }

  [Flags]
  public enum GeometryTypeMask
  {
    None = 0,
    StaticGeometry = 1,
    Entities = 2,
    Terrain = 4,
    All = 7,
  }

  /// <summary>A group of models that decorations pick from.</summary>
  public class ModelGroup
  {
    public class GroupEntry
    {
      public string ModelFile;

      public GroupEntry(string modelFile) { ModelFile = modelFile; }
    }
  }
}
