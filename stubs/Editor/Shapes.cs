// Stand-in for the level editor's framework (CSharpFramework, CSharpFramework.Shapes): the editor's shapes,
// which own the engine instances. Not the editor's code; only what the plug-in uses, kept plain.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CSharpFramework.Math;
using CSharpFramework.Scene;

namespace CSharpFramework
{
  /// <summary>Result of a ray trace against shapes: the nearest shape hit so far.</summary>
  public class ShapeTraceResult
  {
    public CSharpFramework.Shapes.Shape3D hitShape;
    public float fHitDistance = float.MaxValue;
  }
}

namespace CSharpFramework.Shapes
{
  public enum ShapeRenderMode
  {
    Normal = 0,
    Selected = 1,
  }

  [Serializable]
  public class ShapeBase : ISerializable
  {
    [Flags]
    public enum HintFlags_e
    {
      None = 0,
    }

    public string ShapeName;
    public HintFlags_e Hints;
    public ShapeBase Parent;
    public readonly ShapeCollection ChildCollection = new ShapeCollection();

    [NonSerialized]
    public IEngineShapeInstance _engineInstance;

    public ShapeBase(string name)
    {
      ShapeName = name;
    }

    protected ShapeBase(SerializationInfo info, StreamingContext context)
    {
      ShapeName = info.GetString("_name");
    }

    public void AddChild(ShapeBase child)
    {
      child.Parent = this;
      ChildCollection.Add(child);
    }

    public void RemoveHint(HintFlags_e hint)
    {
      Hints &= ~hint;
    }

    public virtual void OnAddedToScene()
    {
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("_name", ShapeName);
    }
  }

  [Serializable]
  public class Shape3D : ShapeBase
  {
    private Vector3F _position;
    private Vector3F _orientation;  // yaw, pitch, roll in degrees
    private BoundingBox _localBox = new BoundingBox();

    public Shape3D(string name) : base(name) { }

    protected Shape3D(SerializationInfo info, StreamingContext context) : base(info, context)
    {
      _position = (Vector3F)info.GetValue("_position", typeof(Vector3F));
      _orientation = (Vector3F)info.GetValue("_orientation", typeof(Vector3F));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("_position", _position);
      info.AddValue("_orientation", _orientation);
    }

    /// <summary>World position; setting it hands it on to the engine instance.</summary>
    public Vector3F Position
    {
      get { return _position; }
      set
      {
        _position = value;
        if (_engineInstance != null)
          _engineInstance.SetPosition(value.X, value.Y, value.Z);
      }
    }

    /// <summary>Yaw, pitch and roll in degrees; setting it hands it on to the engine instance.</summary>
    public Vector3F Orientation
    {
      get { return _orientation; }
      set
      {
        _orientation = value;
        if (_engineInstance != null)
          _engineInstance.SetOrientation(value.X, value.Y, value.Z);
      }
    }

    /// <summary>Scale factor on all three axes.</summary>
    public float UniformScaling { get; set; } = 1f;

    public Matrix3F RotationMatrix
    {
      get { return Matrix3F.FromEuler(_orientation.X, _orientation.Y, _orientation.Z); }
    }

    /// <summary>Position relative to the parent 3D shape, in the parent's rotated frame.</summary>
    public Vector3F LocalSpacePosition
    {
      get
      {
        Shape3D parent = Parent as Shape3D;
        if (parent == null)
          return _position;
        return parent.RotationMatrix.TransformTransposed(_position - parent.Position);
      }
    }

    public BoundingBox LocalBoundingBox
    {
      get
      {
        if (_engineInstance != null)
          _engineInstance.GetLocalBoundingBox(ref _localBox);
        return _localBox;
      }
    }
  }

  public class ShapeCollection
  {
    private readonly List<ShapeBase> _shapes = new List<ShapeBase>();

    public int Count { get { return _shapes.Count; } }

    public ShapeBase GetAt(int index) { return _shapes[index]; }

    public void Add(ShapeBase shape) { _shapes.Add(shape); }

    public bool Remove(ShapeBase shape) { return _shapes.Remove(shape); }
  }
}
