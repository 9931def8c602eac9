// Stand-in for the level editor's framework (CSharpFramework and the namespaces the plug-in's files name): the
// editor's global manager, its settings, view, engine manager, property helpers and serialization helper.
// Not the editor's code; only the members that the plug-in uses, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CSharpFramework.Scene;

namespace CSharpFramework
{
  public class EditorSettingsBase
  {
    /// <summary>World units per metre, relative to the default (1.0).</summary>
    public float GlobalUnitScaling = 1f;
  }

  /// <summary>The editor's engine manager: it knows the material providers of the loaded models.</summary>
  public class IEngineManager
  {
    public readonly Dictionary<string, IMaterialProvider> MaterialProviders = new Dictionary<string, IMaterialProvider>(StringComparer.OrdinalIgnoreCase);

    public IMaterialProvider FindMaterialProvider(string modelFile)
    {
      IMaterialProvider provider;
      return modelFile != null && MaterialProviders.TryGetValue(modelFile, out provider) ? provider : null;
    }
  }

  /// <summary>An editor view; UpdateView asks it to redraw.</summary>
  public class VisionViewBase
  {
    public int UpdateCount;

    public void UpdateView(bool bImmediate)
    {
      UpdateCount++;
    }
  }

  public static class EditorManager
  {
    public static EditorSettingsBase Settings = new EditorSettingsBase();
    public static VisionViewBase ActiveView = new ManagedFramework.VisionView();
    public static IEngineManager EngineManager = new IEngineManager();
  }

  /// <summary>Base of objects shown in the editor's property grid.</summary>
  [Serializable]
  public class PropertySorter
  {
  }

  [AttributeUsage(AttributeTargets.Property)]
  public class PropertyOrderAttribute : Attribute
  {
    public readonly int Order;
    public PropertyOrderAttribute(int order) { Order = order; }
  }

  [AttributeUsage(AttributeTargets.Property)]
  public class SortedCategoryAttribute : Attribute
  {
    public readonly string Category;
    public readonly int Order;
    public SortedCategoryAttribute(string category, int order) { Category = category; Order = order; }
  }
}

namespace CSharpFramework.Serialization
{
  public static class SerializationHelper
  {
    public static bool HasElement(SerializationInfo info, string name)
    {
      foreach (SerializationEntry entry in info)
        if (entry.Name == name)
          return true;
      return false;
    }
  }
}

namespace CSharpFramework.DynamicProperties
{
  /// <summary>A class's property layout: each property's name and type.</summary>
  public class DynamicPropertyCollectionType
  {
    public readonly string UniqueName;
    public readonly Dictionary<string, Type> Properties = new Dictionary<string, Type>();

    public DynamicPropertyCollectionType(string uniqueName) { UniqueName = uniqueName; }
  }

  /// <summary>Values of a class's properties, by name.</summary>
  public class DynamicPropertyCollection
  {
    public readonly DynamicPropertyCollectionType CollectionType;
    public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

    public DynamicPropertyCollection(DynamicPropertyCollectionType type) { CollectionType = type; }
  }

  /// <summary>The property types that the editor knows, by class name.</summary>
  public class DynamicPropertyManager
  {
    private readonly Dictionary<string, DynamicPropertyCollectionType> _types = new Dictionary<string, DynamicPropertyCollectionType>();

    public void AddCollectionType(DynamicPropertyCollectionType type) { _types[type.UniqueName] = type; }

    public DynamicPropertyCollectionType GetCollectionType(string name)
    {
      DynamicPropertyCollectionType type;
      return name != null && _types.TryGetValue(name, out type) ? type : null;
    }
  }
}

namespace CSharpFramework.Content
{
  /// <summary>A texture atlas: sub-rectangles (u0, v0, u1, v1) of one texture.</summary>
  public class TextureAtlas
  {
    public string TextureFile;
    public readonly List<float[]> Rectangles = new List<float[]>();
  }
}

// Namespaces that the plug-in's files name in using directives and take nothing from.
namespace CSharpFramework.Dialogs { }
namespace CSharpFramework.Visitors { }
namespace CSharpFramework.Actions { }
namespace CSharpFramework.Controls { }
namespace CSharpFramework.BaseTypes { }
namespace CSharpFramework.Contexts { }
namespace CSharpFramework.View { }
namespace CSharpFramework.UndoRedo { }
namespace CSharpFramework.Layers { }
namespace CSharpFramework.Properties.Attributes { }
namespace CSharpFramework.DlgPickItemPlugins { }
